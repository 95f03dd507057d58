using System.Collections.Generic;

/// <summary>
/// Counts the score missions' tasks: a MissionStatistic, saved in PlayerData, with the current
/// mission's task types registered and fed by StatisticTrigger. A task reaching its count shows the
/// ScoreTask tip once (the tasks shown are saved too); at the end of a stage whose play finished
/// every task, the mission's award is given and the next mission begins
/// (EventKey_ScoreMissionFinish with its id).
/// </summary>
public class ScoreMissionSystem : ISubModule, IPurge, IUpdate
{
	static ScoreMissionSystem s_instance;

	public static ScoreMissionSystem Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new ScoreMissionSystem();
			}
			return s_instance;
		}
	}

	const string Key_Statistic = "Key_ScoreMissionStatistic";
	const string Key_Awarded = "Key_ScoreMissionAwarded";
	const string Key_TipShown = "Key_ScoreMissionTipShown";

	public MissionStatistic statistic { get; private set; }

	ScoreMissionManager.MissionProgress progress { get { return ScoreMissionManager.Instance.currentMission; } }

	public void Init()
	{
	}

	public void Start()
	{
		statistic = new MissionStatistic();
		statistic.LoadRecords(PlayerData.GetString(Key_Statistic, string.Empty));
		shown.UnionWith(SerializeTool.ParseToArr(int.Parse, PlayerData.GetString(Key_TipShown, string.Empty)) ?? new int[0]);
		RegistTasks(true);
		StatisticTrigger.Instance.Regist(statistic);
		StageManager.Instance.onStageEnd += handleOnStageEnd;
	}

	public void Update()
	{
		if (statistic != null && statistic.dirty)
		{
			PlayerData.SetString(Key_Statistic, statistic.ToString());
			statistic.ResetDirty();
		}
	}

	void RegistTasks(bool regist)
	{
		foreach (IScoreTaskRecord record in progress.taskList)
		{
			if (record.IsNULL)
			{
				continue;
			}
			StatisticType type = record.taskInfo.TaskType;
			int index = record.taskInfo.ExtraParam;
			if (regist)
			{
				statistic.RegistStatisticType(type, index);
				statistic.OnStatisticUpdate.RegistEvent(type, handleOnUpdate);
			}
			else
			{
				statistic.OnStatisticUpdate.RemoveEvent(type, handleOnUpdate);
				statistic.RemoveStatistiType(type, index);
			}
		}
	}

	/// <summary>
	/// Shows the tip for each task of the current mission that this count has just finished.
	/// </summary>
	void handleOnUpdate(int itemId, int val)
	{
		foreach (IScoreTaskRecord record in progress.taskList)
		{
			if (!record.IsNULL && record.IsFinished() && !shown.Contains(record.taskInfo.ID))
			{
				shown.Add(record.taskInfo.ID);
				PlayerData.SetString(Key_TipShown, SerializeTool.CollectionToString(shown));
				UITipMount.ShowTip(UITipId.ScoreTask, Params.Factory.Create(record));
			}
		}
	}

	readonly HashSet<int> shown = new HashSet<int>();

	void handleOnStageEnd(int stageIndex, bool success)
	{
		CheckMissionFinish();
	}

	/// <summary>
	/// When every task of the current mission is done: gives its award once and moves to the next
	/// mission, whose tasks count from zero. Returns the items given, null when the mission is not
	/// done.
	/// </summary>
	public List<BaseItem> CheckMissionFinish()
	{
		List<IScoreTaskRecord> tasks = progress.taskList;
		ScoreMission mission = progress.CurrentScoreMission;
		if (tasks == null || tasks.Count == 0 || PlayerData.GetInt(Key_Awarded, 0) == mission.ID)
		{
			return null;
		}
		foreach (IScoreTaskRecord record in tasks)
		{
			if (!record.IsFinished())
			{
				return null;
			}
		}
		PlayerData.SetInt(Key_Awarded, mission.ID);
		List<BaseItem> award = mission.FinishAward != null ? CommonFunctions.DispatchAward(mission.FinishAward) : new List<BaseItem>();
		if (mission.HasNextMission)
		{
			RegistTasks(false);
			progress.SetScoreMissionWithID(mission.NextMissionID);
			shown.Clear();
			PlayerData.SetString(Key_TipShown, string.Empty);
			RegistTasks(true);
			EventDispatchers.Dispatch(EventKeys.EventKey_ScoreMissionFinish, Events.create(mission.NextMissionID));
		}
		return award;
	}

	public void PrePurge()
	{
		StageManager.Instance.onStageEnd -= handleOnStageEnd;
		if (statistic != null)
		{
			StatisticTrigger.Instance.Remove(statistic);
		}
	}

	public void Purge()
	{
		s_instance = null;
	}
}
