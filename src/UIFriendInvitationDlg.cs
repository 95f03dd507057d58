/*
 * Lists pending friend invitations from FriendSystem as a vertical stack inside a scroll view,
 * built once in Init. Agreeing or declining sends the response through a FriendSystem coroutine
 * and reports the result as a text tip. The item is removed at once, without waiting for the
 * reply, and the remaining items are restacked. With no invitations at Init, itemList stays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using DotaProto;

public class UIFriendInvitationDlg : UIDisplayBase
{
	#region refer

	[SerializeField]
	private UIFriendInvitationItem prefab;
	[SerializeField]
	private UIScrollView scrollView;

	#endregion

	#region inner

	private List<UIFriendInvitationItem> itemList;

	#endregion

	#region frame

	protected override void Init()
	{
		// The prefab is a template; it is hidden so that only its clones show.
		prefab.gameObject.SetActive( false );

		var list = Singleton<FriendSystem>.instance.listInvitation;

		if (null == list || 0 == list.Count)
			return;

		itemList = new List<UIFriendInvitationItem>();
		for (int i = 0; i < list.Count; i++)
			itemList.Add( CreateItem( list[i] ) );

		ResetPos();
	}

	#endregion

	#region function
	//--------------------------
	public void handleOnClose( )
	{
		Destroy( gameObject );
	}

	//--------------------------
	public void handleOnAgree( UIFriendInvitationItem item )
	{
		StartCoroutine( Singleton<FriendSystem>.instance.RespondFriendInvitation_Coroutine( item.targetUid , true , res => UITipMount.ShowTextTip( Singleton<FriendSystem>.instance.TranslateResToString( res ) ) ) );
		// Removal happens right after the request starts, not in the result callback.
		RemoveItem( item );
	}

	//--------------------------
	public void handleOnDisAgree( UIFriendInvitationItem item )
	{
		StartCoroutine( Singleton<FriendSystem>.instance.RespondFriendInvitation_Coroutine( item.targetUid , false , res => UITipMount.ShowTextTip( Singleton<FriendSystem>.instance.TranslateResToString( res ) ) ) );
		RemoveItem( item );
	}

	//--------------------------
	private UIFriendInvitationItem CreateItem( SocialInfo info )
	{
		var item = CommonFunctions.CreateGO<UIFriendInvitationItem>( prefab );
		CommonFunctions.ResetTransform( item.transform , scrollView.transform );

		UIFriendInvitationItem.Param param = new UIFriendInvitationItem.Param();
		param.targetUid = info.UserID;
		param.name = info.AvatarName;

		int role = info.Role;

		// A role of zero or below falls back to the default role, so an icon can still be found.
		if (role <= 0)
			role = RoleManager.Instance.GetDefaultRoleIndex();

		var r = RoleManager.Instance.GetRoleInfo( role );

		if (null != r)
			param.icon = r.PicName;

		item.SetParam( param );

		item.gameObject.SetActive( true );

		return item;
	}

	//--------------------------
	private void RemoveItem( UIFriendInvitationItem item )
	{
		if (null != itemList && 0 < itemList.Count)
		{
			// Remove returns false for an item not in the list, so a repeated click on the same
			// item neither restacks nor destroys again.
			if (itemList.Remove( item ))
			{
				ResetPos();

				Destroy( item.gameObject );
			}
		}
	}

	//--------------------------
	private void ResetPos( )
	{
		int h = prefab.height;

		var region = scrollView.panel.finalClipRegion;

		// The first item sits half a row below the clip region's top edge; with region.y 0, w 400
		// and h 100: y = 0 + 200 - 50 = 150, then 50, -50, and so on down.
		int y = (int)(region.y + region.w / 2f - h / 2);

		for (int i = 0; i < itemList.Count; i++)
		{
			itemList[i].transform.localPosition = y * Vector3.up;
			y -= h;
		}
	}


	#endregion
}
