using System;
using UnityEngine;

/// <summary>
/// The AI duel data: curAIInfo is the match being played, lastAIInfo the duel whose result waits to
/// be shown and tmpAIInfo the one queued behind it. The two waiting duels are kept in the player
/// data, so a pending result survives a restart.
/// </summary>
public class AIInfo
{
    /// <summary>
    /// Full AI health; the results scale against it.
    /// </summary>
    public const float MaxHp = 2000f;

    public static AIInfo curAIInfo = new AIInfo();
    public static LastAIInfo lastAIInfo = new LastAIInfo("Key_LastAIInfo");
    public static LastAIInfo tmpAIInfo = new LastAIInfo("Key_TmpAIInfo");

    public int AIScore;
    public float Hp_AI = MaxHp;
    public int PlayerScore;
    public int ButtleGoldCollect;
    public bool IsGoldPlace;
    public int BattleGoldCount;
    public int BattleJewlCount;
    public int ComponentCount;
    public ComponentMgr.ComponentType ComponentType = ComponentMgr.ComponentType.Wood;
    public string ButtleAIName = string.Empty;
    public int ButtleAIIdx;
    public DateTime Now = DateTime.Now;

    /// <summary>
    /// Loads the waiting duels saved by an earlier run.
    /// </summary>
    public static void ReadAIData()
    {
        lastAIInfo.Read();
        tmpAIInfo.Read();
    }

    /// <summary>
    /// Picks the material paid by a won gold match (Wood, Iron, Stone or Rope) and keeps it.
    /// </summary>
    public ComponentMgr.ComponentType RrandomComType()
    {
        ComponentType = (ComponentMgr.ComponentType)UnityEngine.Random.Range((int)ComponentMgr.ComponentType.Wood, (int)ComponentMgr.ComponentType.Rope + 1);
        return ComponentType;
    }

    /// <summary>
    /// Pays the material prize of this duel.
    /// </summary>
    public void AddComponent()
    {
        ComponentMgr.Instance.AddComponent(ComponentType, ComponentCount);
    }

    public virtual void Reset()
    {
        AIScore = 0;
        Hp_AI = MaxHp;
        PlayerScore = 0;
        ButtleGoldCollect = 0;
        IsGoldPlace = false;
        BattleGoldCount = 0;
        BattleJewlCount = 0;
        ComponentCount = 0;
        ComponentType = ComponentMgr.ComponentType.Wood;
        ButtleAIName = string.Empty;
        ButtleAIIdx = 0;
        Now = DateTime.Now;
    }

    protected void CopyFrom(AIInfo info)
    {
        AIScore = info.AIScore;
        Hp_AI = info.Hp_AI;
        PlayerScore = info.PlayerScore;
        ButtleGoldCollect = info.ButtleGoldCollect;
        IsGoldPlace = info.IsGoldPlace;
        BattleGoldCount = info.BattleGoldCount;
        BattleJewlCount = info.BattleJewlCount;
        ComponentCount = info.ComponentCount;
        ComponentType = info.ComponentType;
        ButtleAIName = info.ButtleAIName;
        ButtleAIIdx = info.ButtleAIIdx;
        Now = info.Now;
    }
}
