using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The in-app purchase items (table ConfigIAP: id, price in yuan, pay code of the billing SDK).
/// </summary>
public class ConfigIAP : IConfig
{
	public class Item
	{
		public int id;
		public float price;
		public int payCode;
	}

	public Dictionary<int, Item> items = new Dictionary<int, Item>();

	public void resetData(List<List<string>> data)
	{
		items.Clear();
		foreach (List<string> row in data)
		{
			Item item = new Item();
			if (row.Count < 3 || !int.TryParse(row[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out item.id)
				|| !float.TryParse(row[1], NumberStyles.Float, CultureInfo.InvariantCulture, out item.price)
				|| !int.TryParse(row[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out item.payCode))
			{
				Debugger.LogError("ConfigIAP: bad row " + string.Join("\t", row.ToArray()));
				continue;
			}
			items[item.id] = item;
		}
	}
}
