using System.Collections.Generic;

/// <summary>
/// The special gifts by group, and how often each was given (kept in the player data).
/// </summary>
public class specialsGiftMgr
{
	const string Key_GiftTimes = "Key_SpecialGift_";

	static specialsGiftMgr s_instance;
	public static specialsGiftMgr Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new specialsGiftMgr();
			}
			return s_instance;
		}
	}

	ConfigGift config = ConfigGift.Load();

	/// <summary>
	/// The first gift of the group; -1 when the group has none.
	/// </summary>
	public int GetGiftByGroup(ConfigGift.GiftGroupType group)
	{
		foreach (ConfigGift.Item item in config.listItem)
		{
			if (item.group == group)
			{
				return item.index;
			}
		}
		return -1;
	}

	public ConfigGift.Item GetItem(int index)
	{
		return config.listItem.Find(i => i.index == index);
	}

	public int GetGiftTimes(int index)
	{
		return PlayerData.GetInt(Key_GiftTimes + index, 0);
	}

	/// <summary>
	/// Counts the gift as given (its items were already handed out).
	/// </summary>
	public void OnPurchaseGift(int index, bool binitroom, List<BaseItem> itemList, Umeng.GA.BonusSource bonusSource)
	{
		PlayerData.SetInt(Key_GiftTimes + index, GetGiftTimes(index) + 1);
	}
}
