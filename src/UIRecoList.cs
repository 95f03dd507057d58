/*
 * Shows FriendSystem's recommendation list each time it is shown, using the same reuse-and-stack
 * layout as the friend list. A null list makes the FriendContent request friends instead of
 * building rows. An empty list builds nothing, clears the old rows and also triggers the request.
 * It subscribes to no refresh event; Refresh is public.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;



public class UIRecoList : UIDisplayBase
{
	#region refer

	[SerializeField]
	private UIFriendInfoItem prefab;
	[SerializeField]
	private Transform btnAddFriend;
	[SerializeField]
	private UIScrollView scrollView;
	[SerializeField]
	private FriendContent friendContent;

	#endregion

	#region inner
	private List<UIFriendInfoItem> itemList;

	#endregion

	#region frame

	//--------------------------
	protected override void OnShow( )
	{
		Refresh( );
	}

	//--------------------------
	protected override void Init( )
	{
		this.prefab.gameObject.SetActive( false );
	}

	#endregion

	#region function
	//--------------------------
	public void Refresh( )
	{
		var tempList = this.itemList;
		var rl = Singleton<FriendSystem>.instance.listRecoList;

		if (rl == null)
		{
			// No rows are built here, and the old rows are still destroyed below, since tempList
			// and itemList are then the same list.
			friendContent.RequestFriends();
		}
		else
		{
			this.itemList = new List<UIFriendInfoItem>();

			var region = this.scrollView.panel.baseClipRegion;

			// Rows start half a row below the clip region's top edge and step down one prefab
			// height each.
			int offset = (int)(region.y + region.w / 2f - this.prefab.height / 2);

			for (int i = 0; i < rl.Count; i++)
			{
				this.itemList.Add( CreateItem( tempList , TransforParam( rl[i] , i ) , offset ) );
				offset -= this.prefab.height;
			}

			// The add-friend button takes the slot after the last row, or sits 50 below the clip
			// bottom when the rows run past it.
			if (offset > (int)(region.y - region.w / 2f))
			{
				this.btnAddFriend.localPosition = offset * Vector3.up;
			}
			else
				this.btnAddFriend.localPosition = ((int)(region.y - region.w / 2f) - 50) * Vector3.up;
		}

		scrollView.RestrictWithinBounds( true );

		if( tempList != null && tempList.Count > 0 ) {
			for( int i = 0 ; i < tempList.Count ; i++ )
				Destroy( tempList[i].gameObject );

			tempList.Clear();
		}

		// An empty list asks for friends only after the old rows are gone.
		if( rl != null && rl.Count == 0 ) {
			friendContent.RequestFriends();
		}
	}

	//--------------------------
	private UIFriendInfoItem CreateItem( List<UIFriendInfoItem> cache , UIFriendInfoItem.Param info , int offset )
	{
		UIFriendInfoItem item = null;

		if (null != cache && 0 < cache.Count)
		{
			// Reuse pops from the end of the cached rows; new rows are created only when the cache
			// is empty.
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
	private UIFriendInfoItem.Param TransforParam( DotaProto.LadderRowInfo info , int index )
	{
		if (null == info)
		{
			Debugger.LogError( "param error !!!" );
			return null;
		}

		UIFriendInfoItem.Param param = new UIFriendInfoItem.Param();
		param.targetUid = info.UserID;
		// Rank is the position in the recommendation list plus one.
		param.rank = index + 1;
		param.Score = info.Score;
		param.name = info.AvatarName;

		var r = RoleManager.Instance.GetRoleInfo(info.Role);

		if (null == r)
		{
			Debugger.LogError( "error role index : " + info.Role );
		}
		else
			param.icon = r.PicName;

		return param;
	}

	#endregion
}
