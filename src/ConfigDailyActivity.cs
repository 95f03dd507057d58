using Assets.Scripts.gamelogic.script;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The daily tasks, in table order. Columns: order, statistic type (as in StatisticType), count,
/// item index (0 for any), activeness, award.
/// </summary>
public class ConfigDailyActivity : AbstractConfig, IEnumerable<DailyActivity>
{
	public List<DailyActivity> list = new List<DailyActivity>();

	public override void reset(List<List<string>> data)
	{
		list = new List<DailyActivity>();
		foreach (List<string> line in data)
		{
			DailyActivity act = new DailyActivity();
			act.activityOrder = int.Parse(line[0]);
			act.type = (StatisticType)int.Parse(line[1]);
			act.countRequest = int.Parse(line[2]);
			act.extraParam = int.Parse(line[3]);
			act.activeness = int.Parse(line[4]);
			act.award = BaseItem.Parse(line[5]);
			list.Add(act);
		}
	}

	protected override void generalList()
	{
	}

	protected override void initDict()
	{
	}

	/// <summary>
	/// The highest task order: the size of the per-task progress table.
	/// </summary>
	public int GetMaxLimit()
	{
		int max = 0;
		foreach (DailyActivity act in list)
		{
			if (act.activityOrder > max)
			{
				max = act.activityOrder;
			}
		}
		return max;
	}

	/// <summary>
	/// The activeness of every task together: a day's full score.
	/// </summary>
	public int GetTotalActiveness()
	{
		int total = 0;
		foreach (DailyActivity act in list)
		{
			total += act.activeness;
		}
		return total;
	}

	public IEnumerator<DailyActivity> GetEnumerator()
	{
		return list.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return list.GetEnumerator();
	}
}
