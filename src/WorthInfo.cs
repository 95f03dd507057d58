/*
 * Value of a reward as a WorthType and an amount, built either from two strings or from a table
 * keyed by the type name.
 */
using System;
using System.Collections;

/// <summary>
/// 价值描述对象
/// </summary>
[Serializable]
public class WorthInfo
{
    public WorthType type;
    public int count;

    public WorthInfo(string pType,string pCount)
    {
        // Enum.Parse and int.Parse throw on text that does not match.
        type = (WorthType)Enum.Parse(typeof(WorthType), pType);
        count = int.Parse(pCount);
    }

    public WorthInfo(Hashtable table)
    {
        // Gold wins when both keys are present; with neither key, type and count keep their
        // default values.
        if (table.ContainsKey(WorthType.Gold.ToString()))
        {
            type = WorthType.Gold;
            count = int.Parse(table[WorthType.Gold.ToString()].ToString());
        }
        else if(table.ContainsKey(WorthType.Jewel.ToString()))
        {
            type = WorthType.Jewel;
            count = int.Parse(table[WorthType.Jewel.ToString()].ToString());
        }
    }
}
