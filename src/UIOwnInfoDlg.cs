/*
 * Lets the player pick an avatar head from registered HeadButton entries and shows the current
 * avatar name. Buttons register through addHeadButtons, and once at least twelve exist the one
 * matching UserInfo.AvatarHead is marked chosen and shown. Clicking a different head saves it to
 * UserInfo and redraws. Closing runs the delegate taken from the dialog parameter on show.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIOwnInfoDlg : UIDisplayBase {

	private System.Action op;

	List<HeadButton> headButtons;
	[SerializeField]
	UISprite headSprite;
	[SerializeField]
	UILabel nameLabel;

	int curHeadIndex;

	protected override void Init ()
	{
		headButtons = new List<HeadButton> ();
	}

	protected override void OnShow ()
	{
		UINewDlg dlg = GetComponent<UINewDlg> ();
		if (dlg == null || dlg.mParam == null)
			return;
		op = dlg.mParam.GetDel ();
	}

	protected override void OnHide ()
	{

	}

	public void handleOnClose()
	{
		if (op != null)
			op ();
		GameObject.Destroy (gameObject);
	}

	public void addHeadButtons(HeadButton headbutton)
	{
		headButtons.Add (headbutton);
		// Selection starts only from the twelfth button on, and every later registration repeats
		// it; if no sprite name matches the saved head, index 1 stays chosen.
		if (headButtons.Count >= 12) {
			curHeadIndex = 1;
			string curSpriteName = UserInfo.AvatarHead;
			foreach(HeadButton button in headButtons)
			{
				if(button.getSpriteName() == curSpriteName)
				{
					curHeadIndex = button.index;
				}
			}
			freshHead();
		}
	}

	public void handleOnHead(HeadButton headbutton)
	{
		// Clicking the head already chosen does nothing, so UserInfo is only written on a real
		// change.
		if (curHeadIndex != headbutton.index) {
			curHeadIndex = headbutton.index;
			UserInfo.SetAvatarHead (headbutton.getSpriteName());
            freshHead();
		}
	}

	/// <summary>
	/// 用户头像
	/// </summary>
	void freshHead()
	{
		foreach(HeadButton button in headButtons)
		{
			if(button.index == curHeadIndex) {
				button.SetChoose(true);
				headSprite.spriteName = button.getSpriteName();
			}
			else button.SetChoose (false);
		}
	}

	// Update is called once per frame
	void Update () {
		// Polled every frame so a name changed elsewhere, such as in the rename dialog, shows
		// without a callback.
		if (nameLabel.text != UserInfo.AvatarName)
		{
			nameLabel.text = UserInfo.AvatarName;
		}
	}

	public void handleOnChangeName()
	{
		UIDlgMount.ShowDlg (UIDlgId.ChangeAvatarName);
	}
}
