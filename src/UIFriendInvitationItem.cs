/*
 * One invitation row holding a target uid, a name and an icon. Like the friend row, it draws
 * through Refresh once both SetParam and Init have run, in either order. Its height, read from the
 * background sprite, is the row spacing the invitation dialog uses.
 */
using UnityEngine;

using DotaProto;

public class UIFriendInvitationItem : UIDisplayBase
{
	#region inner class
	public class Param
	{
		public string targetUid;
		public string name;
		public string icon;
	}

	#endregion

	#region refer

	[SerializeField]
	private UISprite back;
	[SerializeField]
	private UISprite icon;
	[SerializeField]
	private UILabel name;

	#endregion

	#region inner

	private UIFriendInvitationItem.Param param;

	public string targetUid { get { return param.targetUid; } }

	public int height { get { return back.height; } }

	#endregion

	#region frame

	//--------------------------
	public void SetParam( UIFriendInvitationItem.Param p )
	{
		param = p;

		if (bInited)
			Refresh();
	}

	//--------------------------
	protected override void Init()
	{
		if (param != null)
			Refresh();
	}

	#endregion

	#region function
	//--------------------------
	private void Refresh( )
	{
		icon.spriteName = param.icon;
		name.text = param.name;
	}

	#endregion
}
