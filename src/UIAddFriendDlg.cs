/*
 * Looks up a player by the ID typed into an input, shows that player's name and role icon or a
 * no-user widget, and then sends a friend invite to the shown player. Submit stores the found user
 * ID in targetUid, and the invite step sends that ID. Both requests run as FriendSystem coroutines
 * and report back through callbacks that set controllable to true again.
 */
using UnityEngine;
using DotaProto;

/// <summary>
/// Dialog that looks up a player by social ID and sends a friend invite. While a request is in
/// flight, controllable is false and close clicks are ignored.
/// </summary>
public class UIAddFriendDlg : UIDisplayBase
{
	[SerializeField]UILabel myID;
	[SerializeField]UIWidget noUser;
	[SerializeField]UIWidget hasUse;
	[SerializeField]UISprite icon;
	[SerializeField]UILabel name;

	string targetUid;
	bool controllable = true;

	protected override void Init ()
	{
		ClearTargetInfo ();

		// Shows the local player's social ID wrapped in underline markup.
		myID.text = string.Format ("[u]{0}[/u]", UserInfo.SocialID);
	}

	public void handleOnClose ()
	{
		if (!controllable)
			return ;
		
		Destroy (gameObject);
	}

	public void handleOnSubmit (UIInput inp)
	{
		string targetId = inp.value;
		if (string.IsNullOrEmpty (targetId))
			return;
		
		// Set before the coroutine starts so that a close click during the lookup is ignored. The
		// callback sets it back whatever the result.
		controllable = false;
		StartCoroutine (
			FriendSystem.instance.QuerySocialInfo_Coroutine (
				targetId, (res, info) => {
				controllable = true;
				
				if (res == Respond_S2C.Succeeded) {
					ShowInfo (info);
				}
				else if (res == Respond_S2C.UserInexistent) {
					noUser.gameObject.SetActive (true);
					hasUse.gameObject.SetActive (false);
				}
				else 
					UITipMount.ShowTextTip (FriendSystem.instance.TranslateResToString (res));}));
	}

	public void handleOnInvit ()
	{
		controllable = false;
	
		// Hides both result widgets before the invite is sent. targetUid is kept, so the request
		// still goes to the last player found.
		ClearTargetInfo ();

		StartCoroutine (
			FriendSystem.instance.InviteFriendRequest_Coroutine (targetUid, res => {
				controllable = true;
			
				if (res == Respond_S2C.Succeeded)
					UITipMount.ShowTextTip (Localization.Get ("FriendSystem_InvitSuccess"));
				else if (res == Respond_S2C.Failed)
					UITipMount.ShowTextTip (Localization.Get ("FriendSystem_InvitFail"));
				else
					UITipMount.ShowTextTip (FriendSystem.instance.TranslateResToString (res));
			}));
	}

	void ShowInfo (SocialInfo info)
	{
		if (info == null)
		{
		    ClearTargetInfo ();
		    return;
		}
	
		noUser.gameObject.SetActive (false);
		hasUse.gameObject.SetActive (true);

		targetUid = info.UserID;
		name.text = info.AvatarName;

		int role = info.Role;
		// A role of zero or below falls back to the default role index. If no role info is found,
		// the icon keeps its previous sprite.
		if (role <= 0)
			role = RoleManager.Instance.GetDefaultRoleIndex ();
		RoleInfo r = RoleManager.Instance.GetRoleInfo (role);
		if (r != null)
			icon.spriteName = r.PicName;
	}

	void ClearTargetInfo ()
	{
		noUser.gameObject.SetActive (false);
		hasUse.gameObject.SetActive (false);
	}
}
