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
}
