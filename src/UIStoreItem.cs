using UnityEngine;

/// <summary>
/// Abstract restatement of UIStoreItemHeigh so subclasses must supply height, position and
/// visibility.
/// </summary>
public abstract class UIStoreItem : MonoBehaviour, UIStoreItemHeigh
{
	public abstract int Heigh
	{
		get;
	}

	public abstract void SetPosition(Vector3 pos);

	public abstract void SetItemActive(bool active);

	public virtual void OnRefresh()
	{
	}

	protected PurchaseData purchase;
	protected IRePos owner;
	protected bool isOnSale;

	/// <summary>
	/// Shows the purchase (isOnSale marks a discounted offer); owner lays the list out again when
	/// the row changes size.
	/// </summary>
	public void SetParam(PurchaseData purchase, IRePos owner, bool isOnSale)
	{
		this.purchase = purchase;
		this.owner = owner;
		this.isOnSale = isOnSale;
		OnRefresh();
	}
}
