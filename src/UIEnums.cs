/// <summary>
/// Names the UI's dialogs, groups, pre-play states, tips, element kinds and windows. Each is a
/// plain enum numbered from zero in declaration order. UIDlgId, UITipId, UITypes and UIWindowId
/// start with None = 0, which is also the value a field of those types holds until it is assigned.
/// No member is pinned to a number, so inserting one in the middle shifts every later value, and
/// any number stored or sent earlier would then name a different entry.
/// </summary>
public enum UIDlgId
{
	None,
	Message,
	Select,
	Info,
	Guide,
	UpdateTip,
	Achieve,
	Activeness,
	UIDemoEquips,
	CommonSkill,
	RoleSkill,
	GiftCode,
	NewSetting,
	QuickMenu,
	AwardInfo,
	Gift,
	Pause,
	Web,
	DailyLogin,
	Iap,
	LevUp,
	NewPause,
	NewRevive,
	Select1,
	Select2,
	StageTaskInfo,
	SkillInfo,
	GiftNew,
	TextureInfo,
	GiftNew_Small,
	AwardInfoListDlg,
	AboutDlg,
	UnlockDlg,
	Ladder,
	RankChange,
	ChangeAvatarName,
	RankRewardDlg,
	Notice,
	MultipleScoreDlg,
	JewelLessDlg,
	BuySkillCustomable,
	WeeklyCollectDlg,
	StoreBoxDisplay,
	AddFriend,
	FriendInvitation,
	FestivalCollect,
	PackDlg,
	GuideTip_Score,
	GuideTip_Achieve,
	GuideTip_Activity,
	GuideTip_Friends,
	GuideTip_ResetName,
	GuideTip_SkillProp,
	GuideTip_Weekly,
	GuideTip_Act_Collect,
	GuideTip_Act_Comp,
	SignRoleTip,
	IapLottery,
	NoticeAct,
	GuideTip_FriendPush,
	PetCustomDlg,
	JewelLessDlgMM,
	LotteryDlg,
	GoodsIntroDlg,
	DinDin_ExitGame,
	CountDown,
	OwnInfo,
	BridgeInfo
}

public enum UIGroup
{
	Home,
	Running
}

public enum UIPrePlayState
{
	PrePlay_me,
	PrePlay_pet,
	PrePlay_cars,
	PrePlay_fly,
	PrePlay_forge
}

public enum UITipId
{
	None,
	Accelerate,
	Boss,
	Score,
	Pass,
	Text,
	Spurt,
	Task,
	Guide,
	AchieveTip,
	Distance,
	KillBoss,
	PublicKeyCheck,
	ScoreMission,
	ScoreTask,
	BuyItemSuccess,
	BuyRandomItemSuccess,
	RoleUnlockTip,
	ScoreMissionAward
}

public enum UITypes
{
	None,
	Mount,
	Window,
	Dlg,
	Tip
}

public enum UIWindowId
{
	None,
	Home,
	PrePlay,
	Result,
	Running,
	LogoUI,
	StageSelect,
	StagePrePlay,
	NewRecord,
	Mission,
	Copyright,
	TreasureWindow,
	UnlockRoleWindow,
	MissionAwardWindow,
	StoreWindow,
	TopRun,
	Pet,
	Lottery,
	IntegralMall,
	Battle,
	UIDead,
	Login,
	Opening,
	GameOver,
	Pause,
	EnterMsgPanel
}
