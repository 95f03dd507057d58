/*
 * Tracks which boss comes next and when bosses are due during a run, and stores this progress in
 * PlayerData. Load must run before the other methods, because they read the configs it assigns.
 * The boss index resets when the saved day differs from today, while the met-boss flag is kept
 * across days. CheckForkOnDistance steps through the configured distances once per stage after
 * ResetForStage. CheckBossOnDistance hands the current boss config to SceneGen, and OnBossKilled
 * advances the index.
 */
using System;
using UnityEngine;

/// <summary>
/// Boss管理器
/// </summary>
public class BossManager
{
    /// <summary>
    /// PlayerData keys. Changing them loses the progress already saved under them.
    /// </summary>
    private const string Key_Date = "BossManager_Date";
    private const string Key_NextBossIndex = "BossManager_NextBossIndex";
    private const string Key_MetBossBefore = "BossManager_MetBossBefore";

    private static BossManager _BossManager;

    private BossDistanceConfig BossDistanceConfig;
    private ConfigBossList BossList;

    /// <summary>
    /// 下一个Boss在Boss列表中的Index
    /// </summary>
    private int NextBossIndex;
    /// <summary>
    /// 玩家曾经碰到过Boss
    /// </summary>
    private bool MetBossBefore;

    /// <summary>
    /// Index into the configured distance list of the next distance that will trigger a fork. It is
    /// reset per stage.
    /// </summary>
    private int NextDistanceIndex;

    public static BossManager Instance
    {
        get
        {
            if (_BossManager == null)
            {
                _BossManager = new BossManager();
            }
            return _BossManager;
        }
    }

    private BossManager() { }

    public int nextBossid { get { return NextBossIndex; } }

    /// <summary>
    /// 从文件加载必要信息
    /// </summary>
    public void Load()
    {
        // 每日刷新
        DateTime lastSave = DateTime.Today;
        // An empty string means no date was saved yet, so the day counts as today and the index is
        // kept.
        string strDate = PlayerData.GetString(Key_Date, string.Empty);
        if (strDate.Length > 0)
        {
            // Only the date part is compared, so any time of day on the same day counts as a
            // match.
            DateTime dateTime = DateTime.Parse(strDate);
            lastSave = dateTime.Date;
        }
        if (lastSave != DateTime.Today)
        {
            // 不是同一天，重置计数器
            NextBossIndex = 0;
            PlayerData.SetInt(Key_NextBossIndex, NextBossIndex);
        }
        else
        {
            // 读取下次Boss的Index
            NextBossIndex = PlayerData.GetInt(Key_NextBossIndex, 0);
        }
        // Today's date is written on every load, so the reset happens only once per new day.
        PlayerData.SetString(Key_Date, DateTime.Today.ToString());
        // 看没看过Boss，是日期无关的
        MetBossBefore = PlayerData.GetBool(Key_MetBossBefore, false);

        // 读取配置
        BossDistanceConfig = SysConfig.Instance.BossDistanceConfig;
        BossList = Global.Instance.configList.configBossList;
    }

    public void ResetForStage()
    {
        NextDistanceIndex = 0;
    }

    /// <summary>
    /// True once for each boss distance the road has reached in this run: the fork before the
    /// boss goes there.
    /// </summary>
    public bool CheckForkOnDistance(float distance)
    {
        // With distances [500, 1500], a call at 600 returns true and moves to 1500. Later calls
        // return false until 1500 is reached, and always return false after the list is used up.
        if (NextDistanceIndex >= BossDistanceConfig.listDistance.Count || distance < BossDistanceConfig.listDistance[NextDistanceIndex])
        {
            return false;
        }
        NextDistanceIndex++;
        return true;
    }

    public int ForkRoadID { get { return BossDistanceConfig.ForkRoadID; } }

    public bool CheckBossOnDistance(float newDistance)
    {
        bool bossAppeared = false;
        bossAppeared = true;
        if(bossAppeared)
        {
            // Returns false without marking anything if the list has no config for the current
            // index.
            BossConfig boss = BossList.GetBossConfig(NextBossIndex);
            if (boss == null)
            {
                Debugger.LogError("无法找到对应的Boss #" + NextBossIndex);
                return false;
            }
            
            // 标记 看过Boss，只在第一次设置
            MetBossBefore = true;
            PlayerData.SetBool(Key_MetBossBefore, MetBossBefore);

            SceneGen.Instance.PrepareBossConfig(boss);
        }
        return bossAppeared;
    }

    /// <summary>
    /// Boss被消灭后，让Boss的Index递增，保存。
    /// </summary>
    public void OnBossKilled()
    {
        // The index stops at the last boss: with BossCount 3 it goes 0, 1, 2 and then stays at 2.
        if(NextBossIndex < BossList.BossCount - 1)
        {
            NextBossIndex++;
            PlayerData.SetInt(Key_NextBossIndex, NextBossIndex);
        }
    }
}
