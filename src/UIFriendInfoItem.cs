/*
 * One row of a friend or ranking list: it holds a Param and writes its rank, name, icon and score
 * into labels. SetParam and Init may run in either order, and whichever comes second calls
 * Refresh, so the row draws once it has both data and initialization. Holding the row asks for
 * confirmation and then removes the friend through FriendSystem.
 */
using System;

using UnityEngine;

using DotaProto;

public class UIFriendInfoItem : UIDisplayBase
{
	public class Param
	{
		public string targetUid;
		public int rank;
		public string name;
		public string icon;
		public int Score;
	}

	#region refer

	[SerializeField]
	private UILabel rank;
	[SerializeField]
	private UILabel name;
	[SerializeField]
	private UISprite icon;
	[SerializeField]
	private UILabel score;
	[SerializeField]
	private UIWidget back;
	#endregion

	#region inner

	private UIFriendInfoItem.Param fInfo;

	public int height { get { return back.height; } }

	#endregion

	#region frame

	//--------------------------
	protected override void Init( )
	{
		if (fInfo != null)
			Refresh( );
	}

	//--------------------------
	public void SetParam( UIFriendInfoItem.Param param )
	{
		fInfo = param;

		if (bInited)
			Refresh( );
	}

	//--------------------------
	public void handleOnHoldButton()
	{
		RemoveFriend( );
	}

	#endregion

	#region function
	//--------------------------
	private void Refresh( )
	{
		rank.text = fInfo.rank.ToString();
		name.text = fInfo.name;

		// An empty icon name keeps whatever sprite the row already shows.
		if (!string.IsNullOrEmpty( fInfo.icon ))
			icon.spriteName = fInfo.icon;

		score.text = fInfo.Score.ToString();

		// The collider is off for the player's own row, so that row can't be held to remove
		// oneself.
		collider.enabled = fInfo.targetUid != UserInfo.UserID;
	}

	//--------------------------
	private void RemoveFriend( )
	{
		// The question is localized with the friend's name filled in, and acc receives the answer.
		UIDlgMount.ShowDlg( UIDlgId.Select , Params.Factory.Create( new Tuple<string , Action<bool>>( string.Format( Localization.Get( "FriendSystem_RemoveAsk" ) , fInfo.name ) , acc ) ) );
	}

	//--------------------------
	private void acc( bool b )
	{
		if (b)
			StartCoroutine( Singleton<FriendSystem>.instance.RemoveFriend_Coroutine( fInfo.targetUid , res =>
			{
				// Succeeded and Failed get fixed localized texts; any other result is turned into
				// text by FriendSystem.
				if (res == DotaProto.Respond_S2C.Succeeded)
					UITipMount.ShowTextTip( Localization.Get( "FriendSystem_RemoveSuccess" ) );
				else if (res == DotaProto.Respond_S2C.Failed)
					UITipMount.ShowTextTip( Localization.Get( "FriendSystem_RemoveFail" ) );
				else
					UITipMount.ShowTextTip( Singleton<FriendSystem>.instance.TranslateResToString( res ) );
			} ) );
	}
	#endregion
}
