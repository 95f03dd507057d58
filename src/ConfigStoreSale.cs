using System;

/// <summary>
/// The timed sales of the store, looked up by purchase index.
/// </summary>
[Serializable]
public class ConfigStoreSale
{
	public StoreSaleItem[] items;

	public ReadOnlyArr<StoreSaleItem> saleList
	{
		get { return new ReadOnlyArr<StoreSaleItem>(items); }
	}

	/// <summary>
	/// Null when the purchase has no sale.
	/// </summary>
	public StoreSaleItem this[int purchaseIndex]
	{
		get { return items == null ? null : Array.Find(items, item => item.purchaseIndex == purchaseIndex); }
	}
}
