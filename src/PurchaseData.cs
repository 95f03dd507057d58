using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One purchase of the shop (table ConfigPurchase: index, name, description, icon, the item it
/// gives "type,id,num", the price "Gold:100" or -1 for none, the old price shown crossed out).
/// </summary>
public class PurchaseData
{
	public int purchaseIndex;
	public string Name;
	public string Desc;
	public string Icon;
	public BaseItem item;
	public BasePrice price;
	public string onsale;

	/// <summary>
	/// Null, with the row logged, for a row that does not parse.
	/// </summary>
	public static PurchaseData Parse(List<string> row)
	{
		try
		{
			PurchaseData data = new PurchaseData();
			data.purchaseIndex = int.Parse(row[0], CultureInfo.InvariantCulture);
			data.Name = row[1];
			data.Desc = row[2];
			data.Icon = row[3];
			data.item = BaseItem.Parse(row[4]);
			if (row[5] != Const.NoneTableItem)
			{
				string[] p = row[5].Split(Const.stringSplitSymble3);
				data.price = BasePrice.Create((PriceType)Enum.Parse(typeof(PriceType), p[0].Trim()), int.Parse(p[1], CultureInfo.InvariantCulture));
			}
			data.onsale = row.Count > 6 && row[6] != Const.NoneTableItem ? row[6] : string.Empty;
			return data.item == null ? null : data;
		}
		catch (Exception e)
		{
			Debugger.LogError("ConfigPurchase: bad row " + string.Join("\t", row.ToArray()) + " " + e.Message);
			return null;
		}
	}

	/// <summary>
	/// The store row style for what the purchase gives: a prop, a random box, a gift pack of
	/// several items, or the plain row for anything else.
	/// </summary>
	public PurchaseShowType ShowType
	{
		get
		{
			switch (item.type)
			{
				case ItemType.Prop: return PurchaseShowType.Prop;
				case ItemType.Random: return PurchaseShowType.Box;
				case ItemType.ItemList: return PurchaseShowType.Gift;
				default: return PurchaseShowType.Normal;
			}
		}
	}
}
