/// <summary>
/// One task of the current score mission: its progress is the mission statistic's count for the
/// task's type (and item, for the item-specific types), at most the task's finish count.
/// </summary>
public class ScoreTaskRecord : IScoreTaskRecord
{
	readonly ScoreTask task;

	public ScoreTaskRecord(ScoreTask task)
	{
		this.task = task;
	}

	public bool IsNULL
	{
		get { return task == null; }
	}

	public ScoreTask taskInfo
	{
		get { return task; }
	}

	/// <summary>
	/// 0 while nothing is counted (no statistic yet, or the type not registered).
	/// </summary>
	public int GetTaskProgerss()
	{
		MissionStatistic statistic = ScoreMissionSystem.Instance.statistic;
		if (task == null || statistic == null)
		{
			return 0;
		}
		int num = statistic.GetStatisticNum(task.TaskType, task.ExtraParam);
		if (num < 0)
		{
			return 0;
		}
		return num > task.FinishCount ? task.FinishCount : num;
	}

	public bool IsFinished()
	{
		return task != null && GetTaskProgerss() >= task.FinishCount;
	}
}
