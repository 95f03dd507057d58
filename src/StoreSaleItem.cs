using System;

/// <summary>
/// One timed sale: the purchase on sale, how many buys it allows and its time span
/// ("yyyy/MM/dd-HH:mm:ss").
/// </summary>
[Serializable]
public class StoreSaleItem
{
	public int purchaseIndex;
	public int countLimit;
	public string startTime;
	public string endTime;
}
