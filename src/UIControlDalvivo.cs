using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIControlDalvivo : IUIControl
{

	/// <summary>
	/// Passes the static readonly tables themselves, so every instance hands UIControl the same
	/// dictionaries and arrays.
	/// </summary>
	public void Init()
	{
		UIControl.sWindows = mWindowsName;
		UIControl.windowGroups = windowGroups;
		UIControl.sTips = mTipsName;
		UIControl.sTipArr = tipList;
		
	    UIControl.onWindowChange = UIOnWindowChange_Dota.OnWindowChange;
		
	    UIControl.sDlgs = sDlgs;
	    UIControl.sDlgArr = sDlgList;
	}
	
	/// <summary>
	/// Pair each call with RemoveEvents: the delegates are added with +=, and the sub-UI list grows
	/// by three entries on every call.
	/// </summary>
	public void RegistEvents()
	{
		StageManager.Instance.onStageStart += cb_startStage;
		StageManager.Instance.onStageEnd   += cb_stageEnd;
        SceneManager.Instance.onBossKilled += cb_OnKilledBoss;
			
	    uiRegistList.Add(new NotifyDlgRegist());
	    uiRegistList.Add(new BuySuccessTip());
		uiRegistList.Add(new GiftDlgDelegate());

		// Regist runs only after all three handlers are in the list, in the order they were added.
		for (int i = 0; i < uiRegistList.Count; i++)
		{
			uiRegistList[i].Regist();
		}
	}
	
	public void RemoveEvents()
	{
		StageManager.Instance.onStageStart -= cb_startStage;
		StageManager.Instance.onStageEnd   -= cb_stageEnd;
	    SceneManager.Instance.onBossKilled -= cb_OnKilledBoss;
		
		// The list is cleared after removal, so a later RegistEvents starts from fresh entries
		// only.
		for (int i = 0; i < uiRegistList.Count; i++)
		{
			uiRegistList[i].Remove();
		}
		uiRegistList.Clear();
	}

	/// <summary>
	/// Returns false and sets name to null for an id that has no entry in mWindowsName.
	/// </summary>
	public bool CheckUIName (UIWindowId s, out string name)
	{
		return mWindowsName.TryGetValue(s, out name);
	}

	/// <summary>
	/// A group with no entry in windowGroups removes nothing; UIGroup.Running removes only the
	/// Running window.
	/// </summary>
	public void RemoveUIGroup (UIGroup grp)
	{
		UIWindowId[] ids = null;
		if (windowGroups.TryGetValue(grp, out ids))
		{
			UIWindowMount.RemoveWindows(ids);
		}
	}
	
	public void OnConfigLoadFinish()
	{
		SceneControl.Instance.StartCoroutine(gameLoadFinish_Coroutine());
	}

	/// <summary>
	/// Each yield null defers the next step by a frame, so dialogs, tips, the loading UI, windows
	/// and the item icon preload are created across six frames in that order.
	/// </summary>
	private System.Collections.IEnumerator gameLoadFinish_Coroutine()
	{
		Debug.Log("gameLoadFinish_Coroutine");
        UIDlgMount.Create();
        yield return null;
        UITipMount.Create();
        yield return null;
        UITipMount.CreateTips();
        yield return null;
        LoadingUIMgr.Craete();
        yield return null;
        UIWindowMount.Create();
        yield return null;
        UIItemIcon.PreLoad();
        yield return null;

        LoadingUIMgr.showLoading1(() =>
        {
            BeginStoryAgent beginStory = BeginStoryAgent.Create();
            beginStory.onFinish += delegate {
                UIWindowMount.ChangeWindow(UIWindowId.Copyright, null);
            };
            beginStory.Show();
            LogoUI.FadeOut();
        }, true);
        // The ScoreTask tip is requested as soon as showLoading1 returns, not from inside its
        // callback.
        UITipMount.ShowTip(UITipId.ScoreTask, null);
	}

	private void ShowGift ()
	{
		// The gift offer appears only once the training stage has been passed; the bool passed to
		// the BuyDoubleGift callback is ignored.
		if (StageManager.Instance.HasPassedStage(SysConfig.Instance.TrainingStageID))
		{
			CommonFunctions.BuyDoubleGift(delegate(bool b)
			{
				StartGuide ();
			});
		}
	}

    private void StartGuide()
    {

    }

	/// <summary>
	/// Any stage start switches to the Running window and sets cancleCount back to zero.
	/// </summary>
	public void cb_startStage (int stageIndex)
	{
        UIWindowMount.ChangeWindow(UIWindowId.Running, null);
		cancleCount = 0;
	}

    private void cb_stageEnd(int stageIndex, bool success)
    {
        // The AI is torn down first, before the scene learns the result and before any uploads or
        // popups.
        if (AvatarAI.Instance)
        {
            AvatarAI.Instance.DestoryAI();
        }

        SceneManager.Instance.OnStageFinish(success);
        // The run's pickups for the collect-rank festivals go to the server.
        Singleton<CollectRank>.instance.UploadAddCollectCount();

        // The fight is over: the gift packs tied to its end pop, and at the end of the training
        // stage the gift packs of the training's end.
        GameNodeMessage.Instance.Execute(GameNode.EndFighting);
        // Only the training stage triggers ShowGift; other stages skip it.
        if (stageIndex == SysConfig.Instance.TrainingStageID)
        {
            ShowGift();
        }

        int stageID = SceneManager.Instance.GetCurrentStageID();
        StageInfo currentStageInfo = StageManager.Instance.GetStageInfo(stageID);
        // Without StageInfo for the current stage, the run is not counted and no end-of-stage
        // windows are queued, not even Result.
        if (currentStageInfo == null)
            return;

        // Each run is counted for the next endless upload, which also sends this run's count.
        UserInfo.AddRunningTimes();
        // An endless score is sent before the popups are queued; one that beat the local record
        // gets the new-record window.
        if (RankChangeSystem.Instance.SendToServer((int)SceneManager.Instance.StageScore_AfterBuff) && RankChangeSystem.Instance.BeatLocalRecord)
        {
            stageEndWinNode.AddWindowNode(UIWindowId.NewRecord, null);
        }

        // Queued windows show by weight: unlock role, mission award, treasure, new record, then
        // Result last.
        if (UnLockRoleSystem.Instance.HasRoleBuffer())
        {
            stageEndWinNode.AddWindowNode(UIWindowId.UnlockRoleWindow, null);
        }

        if (WeeklyCollectSystem.Instance.HasAward())
        {
            stageEndWinNode.AddWindowNode(UIWindowId.MissionAwardWindow, null);
        }

        // OpenAllTreasure is called on every stage end that reaches this point; the bool it
        // returns decides whether TreasureWindow is queued.
        if (CollectAndOpenTreasure.Instance.OpenAllTreasure())
        {
            stageEndWinNode.AddWindowNode(UIWindowId.TreasureWindow, null);
        }

        // Result is always queued and receives the success flag as its parameter; ShowNextWindow
        // then starts working through the queue.
        stageEndWinNode.AddWindowNode(UIWindowId.Result, Params.Factory.Create(success));
        stageEndWinNode.ShowNextWindow();
    }

    private void cb_OnKilledBoss(RoleData data)
    {
        UITipMount.ShowTip(UITipId.KillBoss, null);
    }

	//// List
	private static readonly Dictionary<UIWindowId, string> mWindowsName = new Dictionary<UIWindowId, string>
	{
		{ UIWindowId.Home,         "Hlw3_UIMainWindow"},
		{ UIWindowId.PrePlay,      "Hlw3_NewPrepareWindow"},
		{ UIWindowId.Running,      "Hlw3_UIRunnerWindow"},
        { UIWindowId.Result,       "Hlw3_NewResultWindow"},
        { UIWindowId.StageSelect,  "Hlw3_StageSelectWindow"},
        { UIWindowId.StagePrePlay, "Hlw3_NewStagePrepareWindow"},
        { UIWindowId.NewRecord,    "NewRecordWindow"},
        { UIWindowId.Mission,      "Hlw3_MissionWindow"},
        { UIWindowId.Copyright,    "CopyRightWindow"},
        { UIWindowId.TreasureWindow,  "TreasureWindow"}, //宝箱开启图，每个ui都可能弹出
        { UIWindowId.UnlockRoleWindow, "UnlockRoleWindow" }, //解锁角色
        { UIWindowId.MissionAwardWindow, "WeeklyMissionAwardWindow" },//收集任务领奖
        { UIWindowId.StoreWindow, "Hlw3_UIStoreWindow"},
        { UIWindowId.TopRun, "DinDin_UITopRun" },
        { UIWindowId.Pet, "Dota_NewPetWindow" },
        { UIWindowId.Lottery, "UILotteryWindow" },
		{ UIWindowId.IntegralMall, "IntegralMall/UIIntegralMallWindow" },//积分商店
        { UIWindowId.Battle, "Hlw3_UIBattleWindow" }, //对战
	};
		
	/// <summary>
	/// Maps each tip id to the name string that UIControl receives as sTips.
	/// </summary>
	private static readonly Dictionary<UITipId, string> mTipsName = new Dictionary<UITipId, string>
	{
		{ UITipId.Accelerate , "accele_tip"},
        { UITipId.Boss      , "boss_tip"},
		{ UITipId.Score     , "score_tip"},
		{ UITipId.Pass      , "pass_tip"},
        { UITipId.Text      , "general_tip"},	
        { UITipId.Spurt     , "spurt_tip"},
        { UITipId.Task      , "taskProc_tip"},
        { UITipId.Guide     , "Guide_tip"},
        { UITipId.AchieveTip, "Achieve_tip" },
        { UITipId.KillBoss  , "killboss_tip" },
        { UITipId.PublicKeyCheck, "PublicKeyCheck_tip" },
        { UITipId.ScoreMission,   "scoreMissionTip"},
        { UITipId.ScoreTask, "scoreTaskTip" },
        { UITipId.ScoreMissionAward,   "scoreMissionAwardTip"},
        { UITipId.BuyItemSuccess,   "BuyItemSuccessTip"},
				{ UITipId.BuyRandomItemSuccess, "BuyRandomItemTip"},
				{ UITipId.RoleUnlockTip, "RoleUnlockTip"},
	};

    /// <summary>
    /// An empty array, so UIControl.sTipArr gets no entries.
    /// </summary>
    internal static readonly UITipId[] tipList = new UITipId[]
	{
		// maybe empty
	};
		
	/// <summary>
	/// Maps each dialog id to the name string that UIControl receives as sDlgs.
	/// </summary>
	private static readonly Dictionary<UIDlgId, string> sDlgs = new Dictionary<UIDlgId, string>()
	{
		{ UIDlgId.Select, "SelectDlg"},
		{ UIDlgId.Select1, "SelectDlg1"},
		{ UIDlgId.Select2, "SelectDlg2"},
		{ UIDlgId.Info, "InfoDlg"},
        { UIDlgId.Guide, "GuideDlg"},
        { UIDlgId.UpdateTip, "UpdateTipDlg" },
		{ UIDlgId.UIDemoEquips, "DemoEquipsDlg"},
        { UIDlgId.CommonSkill, "CommonSkillDlg"},
        { UIDlgId.RoleSkill, "RoleSkillDlg"},
        { UIDlgId.GiftCode, "GiftCodeDlg"},
        { UIDlgId.NewSetting, "NewSettingDlg"},
        { UIDlgId.QuickMenu, "quickMenu"},
        { UIDlgId.AwardInfo, "AwardInfo"},
        { UIDlgId.Gift, "giftDlg"},
        { UIDlgId.Web, "WebAnnounceDlg"},
        { UIDlgId.DailyLogin, "Hlw3_NewDailyLoginDlg"},
        { UIDlgId.Iap, "UIStoreDlg"},
        { UIDlgId.LevUp,     "NewLevupDlg"},
        { UIDlgId.NewPause,  "DinDin_NewPauseDlg"},
        { UIDlgId.NewRevive, "Hlw3_NewReviveDlg"},
        { UIDlgId.StageTaskInfo, "TaskInfoDlg"},
        { UIDlgId.SkillInfo, "SkillInfoDlg"},
        { UIDlgId.GiftNew, "GiftNewDlg" },
        { UIDlgId.TextureInfo, "TextureInfoDlg" },
        { UIDlgId.GiftNew_Small, "GiftNewDlg_small"},
        { UIDlgId.AwardInfoListDlg, "DinDin_AwardInfoListDlg" },
        { UIDlgId.AboutDlg, "AboutDlg" },
        { UIDlgId.UnlockDlg, "unlockDlg" },
        { UIDlgId.RankChange, "RankChangeDlg" },
        { UIDlgId.ChangeAvatarName, "ChangeAvatarName" },
        { UIDlgId.RankRewardDlg, "RankRewardDlg" },
        { UIDlgId.Notice, "Notice" },
        { UIDlgId.JewelLessDlg, "Hlw3_LessJewelDlg" },
        { UIDlgId.JewelLessDlgMM, "LessJewelDlgMM" },
        { UIDlgId.BuySkillCustomable, "BuySkillCustomableDlg" },
        
        { UIDlgId.WeeklyCollectDlg, "UIWeeklyMissionDlg" },
        { UIDlgId.StoreBoxDisplay, "UIStoreBoxDisplay" },
        { UIDlgId.AddFriend, "UIAddFriendDlg" },
        { UIDlgId.FriendInvitation, "UIFriendInvitationDlg" },
        { UIDlgId.FestivalCollect, "FestivalDlg" },

        { UIDlgId.PackDlg, "NodePackDlg" },

        { UIDlgId.GuideTip_Score, "DinDin_GuideTip_Score" },
        { UIDlgId.GuideTip_Achieve, "DinDin_GuideTip_Achieve" },
        { UIDlgId.GuideTip_Activity, "GuideTip_Activity" },
        { UIDlgId.GuideTip_Friends, "GuideTip_Friends" },
        { UIDlgId.GuideTip_FriendPush, "GuideTip_FriendPush" },
        { UIDlgId.GuideTip_ResetName, "GuideTip_ResetName" },
        { UIDlgId.GuideTip_SkillProp, "GuideTip_SkillProp" },
        { UIDlgId.GuideTip_Weekly, "GuideTip_Weekly" },
        { UIDlgId.GuideTip_Act_Collect, "GuideTip_Act_Collect" },
        { UIDlgId.GuideTip_Act_Comp, "GuideTip_Act_Comp" },
        { UIDlgId.SignRoleTip, "SignRoleTip" },
        { UIDlgId.IapLottery, "UIStoreDlgLottery" },
        { UIDlgId.NoticeAct, "Notice_Activity" },
        { UIDlgId.LotteryDlg, "LotteryDlg" },
        { UIDlgId.GoodsIntroDlg, "GoodsIntroDlg" },
		{ UIDlgId.DinDin_ExitGame, "DinDin_ExitDlg" },
        { UIDlgId.CountDown, "CountDownDlg" },
        { UIDlgId.OwnInfo, "UIOwnInfoDlg" },
        { UIDlgId.BridgeInfo, "BridgeInfoDlg" },
	};

    /// <summary>
    /// An empty array, so UIControl.sDlgArr gets no entries.
    /// </summary>
    internal static readonly UIDlgId[] sDlgList = new UIDlgId[]
	{
		// maybe empty
	};

	/// <summary>
	/// RemoveUIGroup removes every window listed for a group: nine windows for Home and only the
	/// Running window for Running.
	/// </summary>
	private static readonly Dictionary<UIGroup, UIWindowId[]> windowGroups = new Dictionary<UIGroup, UIWindowId[]>
	{
		{ UIGroup.Home, new UIWindowId[] {UIWindowId.Home,
                                          UIWindowId.PrePlay,
                                          UIWindowId.Result, 
                                          UIWindowId.StagePrePlay,
                                          UIWindowId.StageSelect,
                                          UIWindowId.StoreWindow,
                                          UIWindowId.TopRun,
                                          UIWindowId.Pet,
                                          UIWindowId.Battle } },
		{ UIGroup.Running, new UIWindowId[] {UIWindowId.Running} },
	};

    /// <summary>
    /// Set to zero at every stage start.
    /// </summary>
    private int cancleCount;
    /// <summary>
    /// Filled by RegistEvents and emptied by RemoveEvents.
    /// </summary>
    private List<ISubUIRegist> uiRegistList = new List<ISubUIRegist>();

    /// <summary>
    /// Collects the windows queued at stage end; cb_stageEnd adds them and then calls
    /// ShowNextWindow.
    /// </summary>
    private UIWindowNodeOnStageEnd stageEndWinNode = new UIWindowNodeOnStageEnd();
}
