using Assets.Scripts.gamelogic.script;
using System.Collections.Generic;

/// <summary>
/// The daily sign-in rewards: one row a day of the streak, in order. A row gives its item, or its
/// reserve when the item is a role the player already owns.
/// </summary>
public class ConfigAward : AbstractConfig
{
	[System.Serializable]
	public class Item
	{
		public BaseItem item;
		public BaseItem reserve;
	}

	public List<Item> list = new List<Item>();

	/// <summary>
	/// Columns: day, item, reserve ("-1" for none); a row whose item does not parse is left out.
	/// </summary>
	public override void reset(List<List<string>> data)
	{
		list = new List<Item>();
		foreach (List<string> line in data)
		{
			Item row = new Item();
			row.item = BaseItem.Parse(line[1]);
			row.reserve = line.Count > 2 && line[2] != Const.NoneTableItem ? BaseItem.Parse(line[2]) : null;
			if (row.item != null)
			{
				list.Add(row);
			}
		}
	}

	protected override void generalList()
	{
	}

	protected override void initDict()
	{
	}
}
