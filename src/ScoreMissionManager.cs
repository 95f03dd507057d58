using System.Collections.Generic;

/// <summary>
/// The player's place in the chain of score missions; the mission id is saved in PlayerData.
/// </summary>
public class ScoreMissionManager
{
    static ScoreMissionManager s_instance;

    public static ScoreMissionManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new ScoreMissionManager();
            }
            return s_instance;
        }
    }

    public readonly MissionProgress currentMission = new MissionProgress();

    /// <summary>
    /// The mission being worked on. Until one is saved it is the table's first mission.
    /// </summary>
    public class MissionProgress
    {
        const string Key_ScoreMissionID = "Key_CurScoreMissionID";

        static ConfigScoreMission config { get { return Global.Instance.configList.configScoreMission; } }

        public ScoreMission CurrentScoreMission
        {
            get
            {
                int id = PlayerData.GetInt(Key_ScoreMissionID, config.DefaultTaskID);
                ScoreMission mission = config.GetScoreMission(id);
                // An id the table no longer has falls back to the first mission.
                return mission ?? config.GetScoreMission(config.DefaultTaskID);
            }
        }

        /// <summary>
        /// Moves to the mission with this id; an id the table lacks is refused.
        /// </summary>
        public void SetScoreMissionWithID(int id)
        {
            if (!config.ExistScoreMission(id))
            {
                Debugger.LogError("no score mission : " + id);
                return;
            }
            PlayerData.SetInt(Key_ScoreMissionID, id);
        }

        int taskListMissionID = -1;
        List<IScoreTaskRecord> _taskList;

        /// <summary>
        /// The current mission's tasks, each with its progress from the mission statistic; made
        /// again when the mission changes.
        /// </summary>
        public List<IScoreTaskRecord> taskList
        {
            get
            {
                ScoreMission mission = CurrentScoreMission;
                if (mission == null)
                {
                    return null;
                }
                if (_taskList == null || taskListMissionID != mission.ID)
                {
                    taskListMissionID = mission.ID;
                    _taskList = new List<IScoreTaskRecord>();
                    foreach (ScoreTask task in mission.listScoreTaskInfo)
                    {
                        _taskList.Add(new ScoreTaskRecord(task));
                    }
                }
                return _taskList;
            }
        }
    }
}
