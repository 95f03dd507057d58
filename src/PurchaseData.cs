/// <summary>
/// One purchase of the shop: the item it gives.
/// </summary>
public class PurchaseData
{
	public BaseItem item;
}
