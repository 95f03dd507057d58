/*
 * Listens for successful shop purchases and chooses the feedback UI by the bought item's type: an
 * item tip for props and role data, a box tip for random items, or an award list dialog for item
 * lists. For a random item whose remaining count is 0, it waits until the treasure tip closes and
 * then shows a role unlock tip.
 */
using System;
using System.Collections.Generic;

public class BuySuccessTip : ISubUIRegist
{
	/// <summary>
	/// Holds the last box content so that the close callback can read its remaining count and item
	/// id.
	/// </summary>
	private TreasureContent treasureCont;

	void ISubUIRegist.Regist()
	{
        ShopPurchaseMgr.Instance.OnPurcheseSuccess += Handle;	
	}

	void ISubUIRegist.Remove()
	{
        ShopPurchaseMgr.Instance.OnPurcheseSuccess -= Handle;	
	}

    private void Handle(PurchaseData purchase, List<BaseItem> items)
    {
        if(ItemTypeTools.isProp(purchase.item.type) || ItemTypeTools.isRoleData(purchase.item.type)) {
            UITipMount.ShowTip(UITipId.BuyItemSuccess, Params.Factory.Create((object)items));
        }
        else if (ItemTypeTools.isRandom(purchase.item.type))
        {
			// Only the first item of the list feeds the box tip, together with the remaining count
			// the collection system returns for its id.
			int less = RoleCollectSystem.Instance.GetLessCount(items[0].id);
			treasureCont = TreasureContent.Create("box", items[0], less);
            var cont = new List<TreasureContent>();
			cont.Add(treasureCont);

            UITipMount.ShowTip(UITipId.BuyRandomItemSuccess, Params.Factory.Create((object)UIBuyRandomItemSuccessTip.Param.Create(cont, true)));
			if (less == 0)
			{
				// The listener fires once, because cb_OnCloseTreasure removes itself on its first
				// call.
				EventDispatchers.Regist(EventKeys.EventKey_CloseTreasureTip, cb_OnCloseTreasure);
			}
        }
        else if (ItemTypeTools.isItemList(purchase.item.type))
        {
			UIDlgMount.ShowDlg(UIDlgId.AwardInfoListDlg, Params.Factory.Create((object)new Tuple<List<BaseItem>, Action>(items,
				null)));
        }
    }

	private void cb_OnCloseTreasure(Events.IEvent e)
	{
		EventDispatchers.Remove(EventKeys.EventKey_CloseTreasureTip, cb_OnCloseTreasure);
		// A later purchase can replace treasureCont before the tip closes, so its count is checked
		// again here.
		if (treasureCont == null)
		{
			return;
		}
		if (treasureCont.lessNum != 0)
		{
			return;
		}
		int index = RoleCollectSystem.Instance.GetRoleIndex(treasureCont.item.id);
		UITipMount.ShowTip(UITipId.RoleUnlockTip, Params.Factory.Create(index));
	}
}
