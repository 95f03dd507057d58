/*
 * Holds a duel against an AI whose result is shown later and keeps it in PlayerData as one string
 * of fields joined by '|', under the key given to the constructor. Setting BattleResultStateLast
 * to a new value, SetLastAIInfo and Reset each save, and Read loads the string back. Changing
 * BattleResultTimeLast alone does not save; the next save writes it. A state of None saves an
 * empty string, which Read treats as nothing to load.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A duel whose result is shown later: it waits BattleResultTimeLast seconds (WaitTime), then
/// WaitShow until a window shows it. Every change of state is saved under its key.
/// </summary>
public class LastAIInfo : AIInfo
{
    public enum WaitResultState
    {
        None,
        WaitTime,
        WaitShow
    }

    /// <summary>
    /// Seconds to wait for an AI left with full health.
    /// </summary>
    const float MaxWaitSeconds = 300f;
    /// <summary>
    /// The AI name is the last field, so it may itself hold this character: Read joins every field
    /// from index 13 back together.
    /// </summary>
    const char Split = '|';

    readonly string key;
    WaitResultState state = WaitResultState.None;

    public float BattleResultTimeLast;

    public LastAIInfo(string key)
    {
        this.key = key;
    }

    public WaitResultState BattleResultStateLast
    {
        get { return state; }
        set
        {
            // Setting the state it already has writes nothing.
            if (state == value) return;
            state = value;
            Save();
        }
    }

    public void SetLastAIInfo(AIInfo info)
    {
        CopyFrom(info);
        LastAIInfo last = info as LastAIInfo;
        if (last != null)
        {
            BattleResultTimeLast = last.BattleResultTimeLast;
            // Written to the field, not the property, so the Save below is the only write.
            state = last.state;
        }
        Save();
    }

    /// <summary>
    /// The more health the AI kept, the longer the wait: MaxWaitSeconds at full health.
    /// </summary>
    public void HpToTime()
    {
        // With Hp_AI at half of MaxHp the wait is 0.5 * 300 = 150 seconds; health above MaxHp
        // counts as full (300) and below zero as none (0).
        BattleResultTimeLast = Mathf.Clamp(Hp_AI, 0f, MaxHp) / MaxHp * MaxWaitSeconds;
    }

    public override void Reset()
    {
        base.Reset();
        BattleResultTimeLast = 0;
        state = WaitResultState.None;
        Save();
    }

    public void Read()
    {
        string data = PlayerData.GetString(key, string.Empty);
        if (string.IsNullOrEmpty(data)) return;
        string[] f = data.Split(Split);
        // A record with fewer than 14 fields leaves every current value as it was.
        if (f.Length < 14) return;
        try
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            state = (WaitResultState)int.Parse(f[0]);
            BattleResultTimeLast = float.Parse(f[1], c);
            AIScore = int.Parse(f[2]);
            Hp_AI = float.Parse(f[3], c);
            PlayerScore = int.Parse(f[4]);
            ButtleGoldCollect = int.Parse(f[5]);
            IsGoldPlace = f[6] == "1";
            BattleGoldCount = int.Parse(f[7]);
            BattleJewlCount = int.Parse(f[8]);
            ComponentCount = int.Parse(f[9]);
            ComponentType = (ComponentMgr.ComponentType)int.Parse(f[10]);
            ButtleAIIdx = int.Parse(f[11]);
            // The time is kept as ticks, matching Now.Ticks in Save.
            Now = new DateTime(long.Parse(f[12]));
            ButtleAIName = string.Join(Split.ToString(), f, 13, f.Length - 13);
        }
        catch (FormatException)
        {
            Debugger.LogError("bad AI duel record under " + key);
            // Fields already parsed before the bad one are cleared again here, and the stored
            // string is left as it is until the next save.
            base.Reset();
            state = WaitResultState.None;
        }
    }

    void Save()
    {
        if (state == WaitResultState.None)
        {
            // An empty string clears the record under the key.
            PlayerData.SetString(key, string.Empty);
            return;
        }
        CultureInfo c = CultureInfo.InvariantCulture;
        PlayerData.SetString(key, string.Join(Split.ToString(), new string[] {
            ((int)state).ToString(), BattleResultTimeLast.ToString(c), AIScore.ToString(), Hp_AI.ToString(c),
            PlayerScore.ToString(), ButtleGoldCollect.ToString(), IsGoldPlace ? "1" : "0", BattleGoldCount.ToString(),
            BattleJewlCount.ToString(), ComponentCount.ToString(), ((int)ComponentType).ToString(), ButtleAIIdx.ToString(),
            Now.Ticks.ToString(), ButtleAIName ?? string.Empty }));
    }
}
