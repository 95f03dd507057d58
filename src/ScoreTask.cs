using System;

/// <summary>
/// 积分任务
/// </summary>
[Serializable]
public class ScoreTask
{
    public int ID = 1;
    /// <summary>
    /// Table values are offset by 1000 when loaded.
    /// </summary>
    public StatisticType TaskType;

    /// <summary>
    /// 完成次数
    /// </summary>
    public int FinishCount;

    /// <summary>
    /// 特殊参数
    /// 如果是精准的 表示道具ID
    /// </summary>
    public int ExtraParam;

    public string Icon;

    public string Describe;
}
