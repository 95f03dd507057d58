/// <summary>
/// A daily task with today's progress.
/// </summary>
public class DailyActivityRecord
{
	public int index;
	public DailyActivity dailyAct;
	public int curProcess;

	public int activeness
	{
		get { return dailyAct.activeness; }
	}

	public bool IsFinished
	{
		get { return curProcess >= dailyAct.countRequest; }
	}
}
