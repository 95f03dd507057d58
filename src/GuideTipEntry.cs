/*
 * One guide-tip row and its parser. Parse reads columns in the order id, UI name, type, trigger
 * level, item, and returns null and logs the whole row when a check fails.
 */
using System.Collections.Generic;

[System.Serializable]
public class GuideTipEntry
{
    public GuideTipIdentification id;
    public string uiName;
    public Type type;
    public int triggerLev;
    public BaseItem item;

    public enum Type
    {
        None = 0,
        Introduction = 1,
        Present = 2,
    }

    public static GuideTipEntry Parse(List<string> list)
    {
        GuideTipEntry entry = null;
        int cur = 0;

        // Each check guards the next read: a None id, an empty UI name or a None type stops
        // parsing without reading the later columns.
        GuideTipIdentification id = (GuideTipIdentification)int.Parse(list[cur++]);
        if (id != GuideTipIdentification.None)
        {
            string uiName = list[cur++];
            if (!string.IsNullOrEmpty(uiName))
            {
                Type type = (Type)int.Parse(list[cur++]);
                if (type != Type.None)
                {
                    int triggerLev = int.Parse(list[cur++]);
                    // A level of zero or less becomes int.MaxValue, so the triggerLev <= missionID
                    // test in GuideTipSystem holds only for a mission id of int.MaxValue; for
                    // example 0 becomes 2147483647.
                    if (triggerLev <= 0) triggerLev = int.MaxValue;

                    string itemStr = list[cur++];
                    // Empty text or Const.NoneTableItem means the entry has no item.
                    BaseItem item = (!string.IsNullOrEmpty(itemStr) && !Const.NoneTableItem.Equals(itemStr)) ? BaseItem.Parse(itemStr) : null;

                    entry = new GuideTipEntry();
                    entry.id = id;
                    entry.uiName = uiName;
                    entry.type = type;
                    entry.triggerLev = triggerLev;
                    entry.item = item;
                }
            }
        }

        if (entry == null)
        {
            Debugger.LogError("error format : " + SerializeTool.ListToString(list));
        }
        return entry;
    }

}
