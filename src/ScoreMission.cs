/*
 * Holds one mission's parsed data and resolves its tasks and its follow-up mission through the
 * global config list when read. Task objects are looked up once, on first access, and then cached.
 * Each read of the next mission looks up NextMissionID again.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// 积分任务
/// </summary>
[Serializable]
public class ScoreMission
{
    public int ID = 1;
    public int ScoreMulti = 1;

    /// <summary>
    /// 积分任务
    /// </summary>
    public List<int> listScoreTaskID;
    private List<ScoreTask> _listScoreTaskInfo;
    public List<ScoreTask> listScoreTaskInfo
    {
        get
        {
            // The cache is built only once, so later edits to listScoreTaskID are not reflected. A
            // task ID missing from the task config adds a null entry.
            if (_listScoreTaskInfo == null)
            {
                _listScoreTaskInfo = new List<ScoreTask>();
                foreach (var item in listScoreTaskID)
                {
                    _listScoreTaskInfo.Add(Global.Instance.configList.configScoreTask.GetScoreTask(item));
                }
            }
            return _listScoreTaskInfo;
        }
    }

    /// <summary>
    /// 下一个ID
    /// </summary>
    public int NextMissionID = 1;

    /// <summary>
    /// The chain ends when NextMissionID is not a key in the mission config.
    /// </summary>
    public bool HasNextMission { get { return Global.Instance.configList.configScoreMission.ExistScoreMission(NextMissionID); } }
    public ScoreMission NextScoreMission
    {
        get
        {
            if (HasNextMission)
            {
                return Global.Instance.configList.configScoreMission.GetScoreMission(NextMissionID);
            }
            return null;
        }
    }

    /// <summary>
    /// 下一个倍数
    /// </summary>
    public int NextScoreMulti
    {
        get
        {
            ScoreMission mission = NextScoreMission;
            if (mission != null)
            {
                return mission.ScoreMulti;
            }
            // With no next mission the multiplier reads as 0, not 1.
            return 0;
        }
    }

    /// <summary>
    ///完成奖励
    /// </summary>
    public BaseItem FinishAward;
}
