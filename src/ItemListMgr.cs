using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Item lists (Resources/&lt;common name&gt;/ItemList.txt, rows "id, items" with the items
/// separated by ';'), given whole as one award.
/// </summary>
public class ItemListMgr
{
	static ItemListMgr s_instance;

	public static ItemListMgr Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new ItemListMgr();
			}
			return s_instance;
		}
	}

	private Dictionary<int, ItemArray> lists = new Dictionary<int, ItemArray>();

	ItemListMgr()
	{
		foreach (List<string> row in SetupMgr.ReadTable("ItemList"))
		{
			int id;
			BaseItem[] items = row.Count >= 2 ? BaseItem.ParseBaseItem_Arr(row[1]) : null;
			if (items == null || !int.TryParse(row[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
			{
				Debugger.LogError("item list table: bad row " + string.Join("\t", row.ToArray()));
				continue;
			}
			ItemArray list = new ItemArray();
			list.itemArr = items;
			lists[id] = list;
		}
	}

	/// <summary>
	/// Null, with an error logged, for an unknown list.
	/// </summary>
	public ItemArray GetItemArray(int id)
	{
		ItemArray list;
		if (!lists.TryGetValue(id, out list))
		{
			Debugger.LogError("unknown item list : " + id);
		}
		return list;
	}
}
