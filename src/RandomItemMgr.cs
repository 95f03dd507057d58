using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Random item tables (Resources/&lt;common name&gt;/RandomItem.txt, rows "id, weight, item"): a
/// draw from table id picks one of its items with chance weight / sum of the table's weights.
/// </summary>
public class RandomItemMgr
{
	static RandomItemMgr s_instance;

	public static RandomItemMgr Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new RandomItemMgr();
			}
			return s_instance;
		}
	}

	class Entry
	{
		public int weight;
		public BaseItem item;
	}

	private Dictionary<int, List<Entry>> tables = new Dictionary<int, List<Entry>>();

	RandomItemMgr()
	{
		foreach (List<string> row in SetupMgr.ReadTable("RandomItem"))
		{
			int id, weight;
			BaseItem item = row.Count >= 3 ? BaseItem.Parse(row[2]) : null;
			if (item == null || !int.TryParse(row[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out id)
				|| !int.TryParse(row[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out weight) || weight <= 0)
			{
				Debugger.LogError("random item table: bad row " + string.Join("\t", row.ToArray()));
				continue;
			}
			List<Entry> table;
			if (!tables.TryGetValue(id, out table))
			{
				table = new List<Entry>();
				tables[id] = table;
			}
			Entry entry = new Entry();
			entry.weight = weight;
			entry.item = item;
			table.Add(entry);
		}
	}

	/// <summary>
	/// A new copy of the drawn item; null, with an error logged, for an unknown table.
	/// </summary>
	public BaseItem getRandomItem(int id)
	{
		List<Entry> table;
		if (!tables.TryGetValue(id, out table))
		{
			Debugger.LogError("unknown random item table : " + id);
			return null;
		}
		int total = 0;
		foreach (Entry entry in table)
		{
			total += entry.weight;
		}
		int pick = UnityEngine.Random.Range(0, total);
		foreach (Entry entry in table)
		{
			pick -= entry.weight;
			if (pick < 0)
			{
				return BaseItem.Create(entry.item.type, entry.item.id, entry.item.num);
			}
		}
		return null;
	}
}
