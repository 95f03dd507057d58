/*
 * Builds the friend ranking list from FriendSystem's friend info and rebuilds it whenever
 * FriendSystem raises its refresh event while shown. Each refresh pops rows from the previous list
 * for reuse and creates new rows only when those run out. It stacks the rows from the top of the
 * scroll view's clip region and puts the add-friend button below the last one. Old rows that were
 * not reused are destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using UnityEngine;



public class UIFriendList : UIDisplayBase
{
	#region refer

	[SerializeField]
	private UIFriendInfoItem prefab;
	[SerializeField]
	private Transform btnAddFriend;
	[SerializeField]
	private UIScrollView scrollView;

	#endregion

	#region inner
	private List<UIFriendInfoItem> itemList;

	#endregion

	#region frame

	//--------------------------
	protected override void OnShow()
	{
		Refresh();

		FriendSystem.onFriendListRefreshed += Refresh;
	}

	//--------------------------
	protected override void OnHide()
	{
		FriendSystem.onFriendListRefreshed -= Refresh;
	}

	//--------------------------
	protected override void Init()
	{
		this.prefab.gameObject.SetActive( false );
	}

	#endregion

	#region function
	//--------------------------
	private void Refresh( )
	{
		// The previous rows are set aside here; CreateItem pops from this list, so after the loop
		// it holds only the leftovers.
		var tempList = this.itemList;
		var fl = Singleton<FriendSystem>.instance.listFriendInfo;

		if (null != fl && fl.Count != 0)
		{
			this.itemList = new List<UIFriendInfoItem>();

			var region = this.scrollView.panel.baseClipRegion;

			// With region.y 0, w 600 and row height 100, the first row sits at 300 - 50 = 250 and
			// the next at 150.
			int offset = (int)(region.y + region.w / 2f - this.prefab.height / 2);

			for (int i = 0; i < fl.Count; i++)
			{
				this.itemList.Add( CreateItem( tempList , TransforParam( fl[i] , i ) , offset ) );
				offset -= this.prefab.height;
			}

			// If the slot after the last row is still above the clip bottom, the button takes it;
			// otherwise it goes 50 below the bottom, e.g. a bottom of -300 gives -350.
			if (offset > (int)(region.y - region.w / 2f))
			{
				this.btnAddFriend.localPosition = offset * Vector3.up;
			}
			else
				this.btnAddFriend.localPosition = ((int)(region.y - region.w / 2f) - 50) * Vector3.up;
		}

		scrollView.RestrictWithinBounds( true );

		// With an empty friend list nothing is reused, so every old row is destroyed and itemList,
		// the same list, ends up empty.
		if (null != tempList && 0 < tempList.Count)
		{
			for (int i = 0; i < tempList.Count; i++)
				Destroy( tempList[i].gameObject );

			tempList.Clear();
		}
	}

	//--------------------------
	private UIFriendInfoItem CreateItem( List<UIFriendInfoItem> cache , UIFriendInfoItem.Param info , int offset )
	{
		UIFriendInfoItem item = null;

		if (null != cache && 0 < cache.Count)
		{
			// Rows are taken from the end of the cache; SetParam and the new position overwrite
			// their old content.
			item = cache[cache.Count - 1];
			cache.RemoveAt( cache.Count - 1 );
		}
		else
		{
			item = CommonFunctions.CreateGO<UIFriendInfoItem>( this.prefab );

			CommonFunctions.ResetTransform( item.transform , this.scrollView.transform );
		}

		item.SetParam( info );
		item.transform.localPosition = Vector3.up * offset;
		item.gameObject.SetActive( true );

		return item;
	}

	//--------------------------
	private UIFriendInfoItem.Param TransforParam( DotaProto.FriendInfo info , int index )
	{
		if (null == info)
		{
			Debugger.LogError( "param error !!!" );
			return null;
		}

		UIFriendInfoItem.Param param = new UIFriendInfoItem.Param();
		param.targetUid = info.BasicInfo.UserID;
		// Rank follows the order of FriendSystem's list, starting at 1.
		param.rank = index + 1;
		param.name = info.BasicInfo.AvatarName;
		param.Score = info.Score;

		var r = RoleManager.Instance.GetRoleInfo( info.BasicInfo.Role );

		if (null == r)
		{
			Debugger.LogError( "error role index : " + info.BasicInfo.Role );
		}
		else
			param.icon = r.PicName;

		return param;
	}

	#endregion
}
