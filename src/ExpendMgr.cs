using System;

/// <summary>
/// Pays prices: coins and gems from the player's purse, money through in-app purchase. The
/// callback answers whether it was paid; a paid purchase is reported to analytics by item name.
/// </summary>
public class ExpendMgr
{
	static ExpendMgr s_instance;

	public static ExpendMgr instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new ExpendMgr();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Pays price for umengItem. When gems are short and showJewelLess is set, the gem-shortage
	/// dialog opens first and the price is paid if gems were bought there.
	/// </summary>
	public void Buy(string umengItem, BasePrice price, Action<bool> cb, bool showJewelLess = true)
	{
		if (price == null)
		{
			Debugger.LogError("no price for " + umengItem);
			CommonFunctions.CallAction(cb, false);
			return;
		}
		switch (price.priceType)
		{
			case PriceType.None:
				CommonFunctions.CallAction(cb, true);
				break;
			case PriceType.Gold:
				Finish(umengItem, price, GoldMgr.Instance.SpendCoins(price.val), cb);
				break;
			case PriceType.Jewel:
				if (JewelMgr.Instance.SpendJewel(price.val))
				{
					Finish(umengItem, price, true, cb);
				}
				else if (showJewelLess)
				{
					CommonFunctions.HandleOnJewelLess(price.val - JewelMgr.Instance.jewel, bought =>
					{
						if (bought)
						{
							Buy(umengItem, price, cb, false);
						}
						else
						{
							CommonFunctions.CallAction(cb, false);
						}
					});
				}
				else
				{
					CommonFunctions.CallAction(cb, false);
				}
				break;
			case PriceType.Money:
				IAPMgr.instance.Buy(price.val, paid => Finish(umengItem, price, paid, cb));
				break;
			default:
				Debugger.LogError("unknown price type " + price.priceType);
				CommonFunctions.CallAction(cb, false);
				break;
		}
	}

	static void Finish(string umengItem, BasePrice price, bool paid, Action<bool> cb)
	{
		if (paid)
		{
			Umeng.GA.GA.Buy(umengItem, 1, price.val);
		}
		CommonFunctions.CallAction(cb, paid);
	}

	/// <summary>
	/// Of the gem purchases listed, the first that gives at least need gems, else the one that
	/// gives the most; null when none of them is known.
	/// </summary>
	public PurchaseData GetMatchedIap(int[] purchaseIndexes, int need)
	{
		PurchaseData best = null;
		foreach (int index in purchaseIndexes)
		{
			PurchaseData data = ShopPurchaseMgr.Instance.getPurchData(index);
			if (data == null)
			{
				continue;
			}
			if (data.item.num >= need)
			{
				return data;
			}
			if (best == null || data.item.num > best.item.num)
			{
				best = data;
			}
		}
		return best;
	}

	/// <summary>
	/// Buys the gem purchase matched to need; cb tells whether it was paid.
	/// </summary>
	public void BuyJewelByNum(int need, Action<bool> cb)
	{
		PurchaseData data = GetMatchedIap(AndroidUtil.Instance.getRevivePayList(), need);
		if (data == null)
		{
			CommonFunctions.CallAction(cb, false);
			return;
		}
		ShopPurchaseMgr.Instance.BuyProp(data.purchaseIndex, (paid, items) => CommonFunctions.CallAction(cb, paid), false);
	}
}
