/*
 * Remembers which one-time packs were taken, as a set of pack ids persisted in PlayerData under
 * one key. The constructor loads the set, and Record and ResetRecord save it after each change.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 礼包记录类 记录一次性礼包
/// </summary>
public class PackRecord
{
    private HashSet<int> record = new HashSet<int>();

    private static readonly string Key_Record = "Key_PackRecord";
    /// <summary>
    /// Shared by all instances and reused for every save.
    /// </summary>
    private static readonly StringBuilder buffer = new StringBuilder(1024);

    public PackRecord()
    {
        Load();
    }

    private void Load()
    {
        record.Clear();
        string str = PlayerData.GetString(Key_Record, string.Empty);
        if (string.IsNullOrEmpty(str))
            return;
        //parse
        var arr = SerializeTool.ParseToArr<int>(int.Parse, str, ",");
        // A null parse result leaves the set empty.
        if (arr == null)
            return;
        for (int i = 0; i < arr.Length; ++i)
        {
            record.Add(arr[i]);
        }
    }

    public void ResetRecord(PackItem[] items)
    {
        if (items == null || items.Length == 0) return;

        bool anyRemoved = false;
        for (int i = 0; i < items.Length; i++)
        {
            // Only packs marked repeat are cleared, and the set is saved only when an id was
            // actually removed.
            if(items[i].repeat && record.Remove(items[i].id))
            {
                Debugger.Log("reset pack record for pack id : " + items[i].id);
                anyRemoved = true;
            }
        }

        if (anyRemoved) Save();
    }

    public bool HasRecord(int index)
    {
        return record.Contains(index);
    }

    public void Record(int index)
    {
        // A duplicate id is logged as an error, and nothing is saved.
        if (record.Contains(index))
        {
            Debugger.LogError("index repeat : " + index);
            return;
        }

        record.Add(index);
        Save();
    }

    private void Save()
    {
        buffer.Length = 0;
        foreach (var i in record)
        {
            buffer.Append(i);
            // Each id is followed by the separator, including the last one.
            buffer.Append(Const.stringSplitSymble1);
        }
        Debugger.Log(buffer.ToString());
        PlayerData.SetString(Key_Record, buffer.ToString());
    }

}
