using System;
using UnityEngine;

/// <summary>
/// The Home window: its buttons open the other windows and dialogs.
/// </summary>
public class Hlw3_UIMainWindow : UIDisplayBase
{
	[SerializeField]
	private GameObject btnStart;

	[SerializeField]
	private GameObject btnStage;

	[SerializeField]
	private GameObject btnStore;

	[SerializeField]
	private GameObject btnPet;

	[SerializeField]
	private GameObject btnBattle;

	[SerializeField]
	private GameObject btnLottery;

	[SerializeField]
	private GameObject btnLotteryShop;

	[SerializeField]
	private GameObject btnOwnInfo;

	[SerializeField]
	private LadderButton ladder;

	[SerializeField]
	private MissionIgniteBtn mission;

	[SerializeField]
	private UIScoreMissionLev scoreMission;

	[SerializeField]
	private UISignTrigger signTrigger;

	[SerializeField]
	private UIButton btnWeekly;

	static bool noticeShown;

	protected override void Init()
	{
		Bind(btnStart, delegate { UIWindowMount.ChangeWindow(UIWindowId.PrePlay, null); });
		Bind(btnStage, delegate { UIWindowMount.ChangeWindow(UIWindowId.StageSelect, null); });
		Bind(btnStore, delegate { UIWindowMount.ChangeWindow(UIWindowId.StoreWindow, null); });
		Bind(btnPet, delegate { UIWindowMount.ChangeWindow(UIWindowId.Pet, null); });
		Bind(btnBattle, delegate { UIWindowMount.ChangeWindow(UIWindowId.Battle, null); });
		Bind(btnLottery, delegate { UIWindowMount.ChangeWindow(UIWindowId.Lottery, null); });
		Bind(btnOwnInfo, delegate { UIDlgMount.ShowDlg(UIDlgId.OwnInfo, null); });
		if (btnLotteryShop != null)
		{
			// The lottery shop (buy, then leave a phone number for the draw) is offered where the
			// channel's plugin switches the lottery on.
			btnLotteryShop.SetActive(AndroidUtil.Instance.IsLottery());
			Bind(btnLotteryShop, delegate { UIDlgMount.ShowDlg(UIDlgId.IapLottery, null); });
		}
		if (ladder != null)
		{
			Bind(ladder.gameObject, ladder.handleOnClick);
		}
		if (mission != null)
		{
			Bind(mission.gameObject, mission.handleOnClick);
		}
		if (scoreMission != null)
		{
			Bind(scoreMission.gameObject, scoreMission.handleOnOpen);
		}
		if (signTrigger != null)
		{
			Bind(signTrigger.gameObject, signTrigger.handleOnClick);
		}
		if (btnWeekly != null)
		{
			// A UIButton delegate, so the guide tip over it can pass the click on when it is done.
			EventDelegate.Add(btnWeekly.onClick, delegate { UIDlgMount.ShowDlg(UIDlgId.WeeklyCollectDlg, null); });
		}
		if (!noticeShown)
		{
			// The notices (text and activity picture) show once a run, when Home first opens.
			noticeShown = true;
			EventDispatchers.Dispatch(EventKeys.EventKey_Notify, null);
		}
		BindAbout();
	}

	static bool entered;

	/// <summary>
	/// The first showing of a run enters the game (a new player's first start before it); every
	/// later one comes back to Home. The gift packs tied to those game nodes pop. The role lent for
	/// a run (the trial or the random role) lasts that run: back Home, the player's own role is
	/// current again.
	/// </summary>
	protected override void OnShow()
	{
		CurPlayerData data = CurPlayerData.Instance;
		if (data.isRecommendRole)
		{
			data.ResetRecommendRole();
			data.curRoleUid = data.selectedUid;
		}
		if (entered)
		{
			GameNodeMessage.Instance.Execute(GameNode.BackToMain);
			return;
		}
		entered = true;
		if (new NSGlobalInnerClass.FirstLaunchGame().isFirst)
		{
			GameNodeMessage.Instance.Execute(GameNode.NewUser);
		}
		GameNodeMessage.Instance.Execute(GameNode.EnterGame);
	}

	/// <summary>
	/// A button with a UIButton gets the action as its delegate, so the guide tip over it can pass
	/// the click on when it is done.
	/// </summary>
	static void Bind(GameObject btn, Action onClick)
	{
		if (btn == null)
		{
			return;
		}
		UIButton button = btn.GetComponent<UIButton>();
		if (button != null)
		{
			EventDelegate.Add(button.onClick, delegate { onClick(); });
		}
		else
		{
			UIEventListener.Get(btn).onClick = delegate { onClick(); };
		}
	}

	[SerializeField]
	private GameObject btnAbout;

	void BindAbout()
	{
		Bind(btnAbout, delegate { UIDlgMount.ShowDlg(UIDlgId.AboutDlg, null); });
	}
}
