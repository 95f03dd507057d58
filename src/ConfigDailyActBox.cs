using Assets.Scripts.gamelogic.script;
using System.Collections.Generic;

/// <summary>
/// The activeness boxes, numbered from 1 in table order. Columns: activeness, items
/// ("type,id,num" joined by ';').
/// </summary>
public class ConfigDailyActBox : AbstractConfig
{
	public List<DailyActBoxItem> list = new List<DailyActBoxItem>();

	public override void reset(List<List<string>> data)
	{
		list = new List<DailyActBoxItem>();
		foreach (List<string> line in data)
		{
			DailyActBoxItem box = new DailyActBoxItem();
			box.activeness = int.Parse(line[0]);
			BaseItem[] items = BaseItem.ParseBaseItem_Arr(line[1]);
			if (items != null)
			{
				box.items.AddRange(items);
			}
			list.Add(box);
		}
	}

	protected override void generalList()
	{
	}

	protected override void initDict()
	{
	}

	/// <summary>
	/// Box number index, from 1.
	/// </summary>
	public DailyActBoxItem this[int index]
	{
		get { return list[index - 1]; }
	}
}
