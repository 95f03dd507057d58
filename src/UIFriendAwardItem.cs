/*
 * Shows one friend's row in the award list, with name, icon, progress toward an award target and
 * the award amount, and lets the player claim the award or remove the friend. SetParam stores the
 * row data and redraws at once if bInited is set. Otherwise Init draws the row once it runs, so
 * Init and SetParam may come in either order. Claiming and removing both run FriendSystem
 * coroutines and show their results as tips.
 */
using UnityEngine;
using System.Collections.Generic;
using DotaProto;

public class UIFriendAwardItem : UIDisplayBase
{
	[SerializeField]UIWidget back;
	[SerializeField]UISprite icon;
	[SerializeField]UILabel name;
	[SerializeField]UIButton btn;

	[SerializeField]UILabel lev;
	[SerializeField]UIProgressBar progress;
	[SerializeField]UILabel num;
	[SerializeField]UISprite jewel;
	[SerializeField]UISprite gold;
	[SerializeField]UISprite notify;
	
	public Param mParam { get; private set; }

	public class Param
	{
		public string UserID;
		public string icon;
		public string name;
		public int cur;
		public int target;
		public string postfix;
		public int num;
		public bool jewel;
	}

	/// <summary>
	/// The list uses this to space its rows.
	/// </summary>
	public int height {get{return back.height;}}
	
	protected override void Init ()
	{
		if (mParam != null)
			Refresh ();
	}

	public void SetParam(Param p)
	{
		mParam = p;
		if (bInited)
			Refresh ();
	}

	public void handleOnHoldButton()
	{
		RemoveFriend ();
	}

	public void handleOnGetAward()
	{
		StartCoroutine (
			FriendSystem.instance.FetchFriendAward_Coroutine (mParam.UserID,
				(res, lev, count) => {
					if(res == Respond_S2C.Succeeded)
					{
						Debugger.Log ("Get Friend Award : " + lev + "st");
						// lev is one-based, so lev 1 reads index 0 of friendAwardList. A lev of
						// zero or below dispatches nothing.
						if(lev <= 0)
							return ;
						FriendAwardInfo info = SysConfig.Instance.friendAwardList[lev-1];
						if(info == null)
						{
							Debugger.LogError("can not find award for lev : " + lev);
							return ;
						}
						// The claim gives count times the configured award, on a copy, so the
						// shared config list keeps its value for later reads.
						var award = BaseItem.Create(info.award.type, info.award.id, info.award.num * count);
						var l = CommonFunctions.DispatchAward(award);
						// The dispatched items are listed in an award dialog with no close
						// callback.
						UIDlgMount.ShowDlg(UIDlgId.AwardInfoListDlg , Params.Factory.Create(
						new Tuple<List<BaseItem>, System.Action>(l, null)));
					}
					else
						UITipMount.ShowTextTip(FriendSystem.instance.TranslateResToString (res));
				})
			);
	}

	void Refresh()
	{
		if (!string.IsNullOrEmpty (mParam.icon))
			icon.spriteName = mParam.icon;
		name.text = mParam.name;
		// The claim button and notify mark turn on only once cur reaches target, so 3/5 keeps them
		// off and 5/5 turns them on.
		bool enable = mParam.cur >= mParam.target;
		btn.isEnabled = enable;
		notify.enabled = enable;

		lev.text = string.Format ("{0}/{1}{2}", mParam.cur, mParam.target, mParam.postfix);
		// A num of zero or below leaves the amount label empty.
		num.text = mParam.num <= 0 ? string.Empty : mParam.num.ToString ();
		jewel.enabled = mParam.jewel;
		gold.enabled = !mParam.jewel;
	}

	void RemoveFriend()
	{
		// Asks for confirmation first, and the remove request is sent only when the dialog answers
		// true.
		UIDlgMount.ShowDlg (UIDlgId.Select, Params.Factory.Create (Tuple.Create<string, System.Action<bool>> (string.Format (
			Localization.Get("FriendSystem_RemoveAsk"), mParam.name), new System.Action<bool>(b => {
				if(b)
				{
					StartCoroutine(FriendSystem.instance.RemoveFriend_Coroutine(mParam.UserID , res => {
						if(res == Respond_S2C.Succeeded)
							UITipMount.ShowTextTip(Localization.Get("FriendSystem_RemoveSuccess"));
						else if(res == Respond_S2C.Failed)
							UITipMount.ShowTextTip(Localization.Get("FriendSystem_RemoveFail"));
						else
							UITipMount.ShowTextTip(FriendSystem.instance.TranslateResToString(res));
					}));
				}
			}))));
	}
}
