using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The shop's purchases (table ConfigPurchase) and the entries of each shop (table ConfigShop).
/// OnPurcheseSuccess tells of each completed purchase and the items it gave.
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

	private Dictionary<int, PurchaseData> purchases = new Dictionary<int, PurchaseData>();
	private List<ShopItem> shopItems = new List<ShopItem>();

	ShopPurchaseMgr()
	{
		foreach (List<string> row in SetupMgr.ReadTable("ConfigPurchase"))
		{
			PurchaseData data = PurchaseData.Parse(row);
			if (data != null)
			{
				purchases[data.purchaseIndex] = data;
			}
		}
		foreach (List<string> row in SetupMgr.ReadTable("ConfigShop"))
		{
			ShopItem item = ShopItem.Parse(row);
			if (item != null)
			{
				shopItems.Add(item);
			}
		}
	}

	/// <summary>
	/// Null, with an error logged, for an unknown index.
	/// </summary>
	public PurchaseData getPurchData(int purchaseIndex)
	{
		PurchaseData data;
		if (!purchases.TryGetValue(purchaseIndex, out data))
		{
			Debugger.LogError("unknown purchase index : " + purchaseIndex);
		}
		return data;
	}

	/// <summary>
	/// The entries of one shop, in table order.
	/// </summary>
	public List<ShopItem> getShopItms(ShopType type)
	{
		return shopItems.FindAll(item => item.shop == type);
	}

	/// <summary>
	/// The price asked now. A purchase with a store sale and an old price costs its price while the
	/// sale runs and its buys are under the limit, and its old price once not; any other purchase
	/// costs its price.
	/// </summary>
	public BasePrice GetPrice(PurchaseData data)
	{
		StoreSaleSystem sale = StoreSaleSystem.Instance;
		if (data.price == null || data.onsale == string.Empty || !sale.HasSale(data.purchaseIndex) || sale.IsValidOnSale(data.purchaseIndex))
		{
			return data.price;
		}
		return BasePrice.Create(data.price.priceType, int.Parse(data.onsale, CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Pays the price asked now (GetPrice) and gives the purchase's item; cb(true, items given) when paid, else
	/// cb(false, null). A buy of an item on sale counts toward the sale's limit.
	/// </summary>
	public void BuyProp(int purchaseIndex, Action<bool, List<BaseItem>> cb, bool showJewelLess)
	{
		PurchaseData data = getPurchData(purchaseIndex);
		if (data == null || data.price == null)
		{
			CommonFunctions.CallAction(cb, false, (List<BaseItem>)null);
			return;
		}
		bool onSale = StoreSaleSystem.Instance.IsValidOnSale(purchaseIndex);
		ExpendMgr.instance.Buy(data.Name, GetPrice(data), paid =>
		{
			if (!paid)
			{
				CommonFunctions.CallAction(cb, false, (List<BaseItem>)null);
				return;
			}
			if (onSale)
			{
				StoreSaleSystem.Instance.RecordNum(purchaseIndex);
			}
			List<BaseItem> given = CommonFunctions.DispatchAward(data.item);
			if (OnPurcheseSuccess != null)
			{
				OnPurcheseSuccess(data, given);
			}
			CommonFunctions.CallAction(cb, true, given);
		}, showJewelLess);
	}
}
