using System;
using System.Collections.Generic;

/// <summary>
/// The shop's purchases; OnPurcheseSuccess tells of each completed purchase and the items it gave.
/// </summary>
public class ShopPurchaseMgr
{
	static ShopPurchaseMgr s_instance;

	public static ShopPurchaseMgr Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new ShopPurchaseMgr();
			}
			return s_instance;
		}
	}

	public event Action<PurchaseData, List<BaseItem>> OnPurcheseSuccess;

	/// <summary>
	/// The purchase with this index (ConfigIAP row); what it gives is the coin item, as many as the
	/// price in yuan times 100. Null for an unknown index.
	/// </summary>
	public PurchaseData getPurchData(int purchaseIndex)
	{
		foreach (List<string> row in SetupMgr.ReadTable("ConfigIAP"))
		{
			if (int.Parse(row[0]) == purchaseIndex)
			{
				PurchaseData data = new PurchaseData();
				data.item = BaseItem.Create(ItemType.Prop, SysConfig.Instance.IdMap_CoinItem, int.Parse(row[1]) * 100);
				return data;
			}
		}
		return null;
	}
}
