/*
 * Shows stored treasure records one at a time as tips, chaining through tip-close events until no
 * record is left. It then destroys itself and dispatches the next-window event. OnShow registers
 * both close handlers and shows the first record, and OnHide removes them. Closing a treasure tip
 * either shows the next record or opens a role-unlock tip, and closing that tip shows the next
 * record.
 */
using System.Collections.Generic;

using UnityEngine;
using DataMemberType;

public class TreasureWindow : UIDisplayBase
{
	#region inner

	/// <summary>
	/// Set by ShowTreasureTips and read by cb_closeTreasureTip, so it always refers to the record
	/// whose tip was last shown.
	/// </summary>
	private TreasureContent curElem;

	#endregion

	#region frame

	//--------------------------
	protected override void OnShow()
	{
		EventDispatchers.Regist( EventKeys.EventKey_CloseTreasureTip , cb_closeTreasureTip );
		EventDispatchers.Regist( EventKeys.EventKey_CloseUnlockRoleTip , cb_closeUnlockRoleTip );

		ShowTreasureTips();
	}

	//--------------------------
	protected override void OnHide()
	{
		EventDispatchers.Remove( EventKeys.EventKey_CloseTreasureTip , cb_closeTreasureTip );
		EventDispatchers.Remove( EventKeys.EventKey_CloseUnlockRoleTip , cb_closeUnlockRoleTip );
	}

	#endregion

	#region function
	//--------------------------
	private void cb_closeTreasureTip( Events.IEvent e )
	{
		if (0 != curElem.lessNum) // 还有数量可以取出使用。
		{
			ShowTreasureTips();
			return;
		}

		// Reached only when lessNum is zero; the role index is looked up from the current record's
		// item id.
		Params.Param param = Params.Factory.Create( RoleCollectSystem.Instance.GetRoleIndex( curElem.item.id ) );

		UITipMount.ShowTip( UITipId.RoleUnlockTip , param );
	}

	//--------------------------
	private void cb_closeUnlockRoleTip( Events.IEvent e )
	{
		ShowTreasureTips();
	}

	//--------------------------
	private void ShowTreasureTips()
	{
		Debugger.Log("开宝箱 \n" + CollectAndOpenTreasure.Instance.ToString());

		// A null record here ends the chain, closing the window.
		curElem = CollectAndOpenTreasure.Instance.PropTreasureRecord();

		if (curElem == null)
		{
			CloseWindow();
			return;
		}
		Debugger.Log(curElem.ToString());

		List<TreasureContent> tl = new List<TreasureContent>();
		// The success tip takes a list, so the single record is wrapped in one.
		tl.Add(curElem);

		UITipMount.ShowTip(UITipId.BuyRandomItemSuccess, Params.Factory.Create(UIBuyRandomItemSuccessTip.Param.Create(tl, false)));
	}

	//--------------------------
	private void CloseWindow()
	{
		Destroy( gameObject );

		EventDispatchers.Dispatch( EventKeys.EventKey_NextWindowNode , null );
	}
	#endregion
}
