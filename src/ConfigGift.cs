using System.Collections.Generic;

/// <summary>
/// The special gifts (Resources/Dalvivo/ConfigGift.txt): each gift belongs to a group and gives
/// what a shop purchase gives. Row: gift index, group, purchase index.
/// </summary>
public class ConfigGift
{
	public enum GiftGroupType
	{
		None,
		/// <summary>
		/// Given instead of a role card the player no longer needs.
		/// </summary>
		OverBalance,
	}

	public class Item
	{
		public int index;
		public GiftGroupType group;
		public int purchaseIndex;
	}

	public List<Item> listItem = new List<Item>();

	public static ConfigGift Load()
	{
		ConfigGift config = new ConfigGift();
		foreach (List<string> row in SetupMgr.ReadTable("ConfigGift"))
		{
			Item item = new Item();
			item.index = int.Parse(row[0]);
			item.group = (GiftGroupType)System.Enum.Parse(typeof(GiftGroupType), row[1]);
			item.purchaseIndex = int.Parse(row[2]);
			config.listItem.Add(item);
		}
		return config;
	}
}
