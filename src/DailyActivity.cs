/// <summary>
/// One daily task: count a statistic (for one item when extraParam is set) up to countRequest,
/// then claim its award and its activeness points.
/// </summary>
[System.Serializable]
public class DailyActivity
{
	public int activityOrder;
	public StatisticType type;
	public int countRequest;
	public int extraParam;
	public int activeness;
	public BaseItem award;
}
