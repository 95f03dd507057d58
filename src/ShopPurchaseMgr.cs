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
}
