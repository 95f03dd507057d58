/*
 * Shows the single shop purchase entry whose index comes from SysConfig's IdMap_SkillPurchase,
 * with its owned count, name, price and prop description, and buys it on click. OnShow and the
 * purchase callback both call Refresh, which reads purchase data from ShopPurchaseMgr and prop
 * details from PropManager; closing destroys the dialog's GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 可升级技能宝石的购买界面
/// </summary>
public class UIBuySkillCustomableDlg : UIDisplayBase
{
	#region
	[SerializeField]
	UILabel propNum;
	[SerializeField]
	private UILabel name;
	[SerializeField]
	private UILabel desc;
	[SerializeField]
	private UIPrice_sub price;
	#endregion

	private int purchaseIndex { get { return SysConfig.Instance.IdMap_SkillPurchase; } }

	protected override void OnShow()
	{
		Refresh();
	}

	public void handleOnClickBuy()
	{
		ShopPurchaseMgr.Instance.BuyProp(this.purchaseIndex, cb_buyResult, false);
	}

	public void handleOnClose()
	{
		GameObject.Destroy (gameObject);
	}

	void Refresh()
	{
		PurchaseData data = ShopPurchaseMgr.Instance.getPurchData (this.purchaseIndex);
		// With no purchase data nothing is filled; a missing prop info later leaves only the
		// description unset.
		if (data == null)
			return;
		propNum.text = PropManager.Instance.getPropNum(data.item.id).ToString();
		name.text = data.Name;
		price.setPrice(data.price);

        PropInfo propMsg = PropManager.Instance.GetPropInfo(data.item.id);
		if (propMsg == null)
			return;
		desc.text = propMsg.PropDesc;
	}
	void RefreshNum()
	{
		propNum.text = GetPropNum().ToString();
	}
	int GetPropNum()
	{
		PurchaseData data = ShopPurchaseMgr.Instance.getPurchData (this.purchaseIndex);
		if (data != null) {
			return PropManager.Instance.getPropNum (data.item.id);
		} else
			return 0;
	}
	/// <summary>
	/// Refreshes whatever the result, so the owned count follows the inventory after each attempt.
	/// </summary>
	void cb_buyResult(bool success, List<BaseItem> items) {
		Refresh ();
	}
}
