/*
 * Tracks which guide tips are active and which are finished, saved in PlayerData as lists of
 * integer ids under two keys. Init must run first to load both sets; Trigger and Finish change
 * them and rewrite both keys each time. A tip that is finished is never made active again by
 * Trigger.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;

public class GuideActivityRecord
{
    private HashSet<GuideTipIdentification> activityRecord;
    private HashSet<GuideTipIdentification> hasFinish;
    /// <summary>
    /// Shared scratch buffer, emptied before and after each use in Write.
    /// </summary>
    private static StringBuilder buffer = new StringBuilder(1024);
    private static readonly string Key_Activity = "Key_GuideActivityRecord";
    private static readonly string Key_Finish = "Key_GuideFinishRecord";

    public void Init ()
    {
        GuideTipIdentification[] records = SerializeTool.ParseToArr<GuideTipIdentification>(ParseID, PlayerData.GetString(Key_Activity, string.Empty), ",");
        // A null parse result leaves an empty set.
        if (records == null)
        {
            activityRecord = new HashSet<GuideTipIdentification>();
        } else
        {
            this.activityRecord = new HashSet<GuideTipIdentification>(records);
        }

        GuideTipIdentification[] finish = SerializeTool.ParseToArr<GuideTipIdentification>(ParseID, PlayerData.GetString(Key_Finish, string.Empty), ",");
        if (finish == null)
        {
            hasFinish = new HashSet<GuideTipIdentification>();
        } else
        {
            this.hasFinish = new HashSet<GuideTipIdentification>(finish);
        }
    }

    private static GuideTipIdentification ParseID (string str)
    {
        // int.Parse throws on text that is not a whole number, and the number is cast to the enum
        // without a range check.
        return (GuideTipIdentification)int.Parse(str);
    }

    public void Trigger (GuideTipIdentification id)
    {
        // Finished is checked first so a completed tip stays done; the active check skips a
        // rewrite when nothing would change.
        if (hasFinish.Contains(id))
            return;

        if (activityRecord.Contains(id))
            return;

        activityRecord.Add(id);
        Write();
    }

    public void Finish (GuideTipIdentification id)
    {
        // Also works for an id never triggered: it is simply marked done.
        activityRecord.Remove(id);
        hasFinish.Add(id);
        Write();
    }

    public bool CheckActivity (GuideTipIdentification id)
    {
        return activityRecord.Contains(id);
    }

    private void Write()
    {
        //write record
        buffer.Length = 0;
        foreach (GuideTipIdentification item in activityRecord)
        {
            // Each id is written as its integer followed by the separator, so ids 3 and 7 give
            // "3", separator, "7", separator, with a trailing separator; set order decides the
            // order written.
            buffer.Append((int)item);
            buffer.Append(Const.stringSplitSymble1[0]);
        }
        PlayerData.SetString(Key_Activity, buffer.ToString());

        //write finish
        buffer.Length = 0;
        foreach (GuideTipIdentification item in hasFinish)
        {
            buffer.Append((int)item);
            buffer.Append(Const.stringSplitSymble1[0]);
        }
        PlayerData.SetString(Key_Finish, buffer.ToString());

        buffer.Length = 0;
    }
}
