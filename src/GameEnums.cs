/*
 * Game-wide enums and two delegate types. The enums marked Flags use one bit per member and can be
 * combined. Members named Size or TypeSize sit after the real entries, so their value equals the
 * number of members before them. The other enums are plain lists, some of them pinned to fixed
 * numbers.
 */
using System;

[Flags]
public enum PersistentFlags
{
	None = 0,
	PersistentDoubleGolds = 1
}

/// <summary>
/// Each direction has its own bit, so Up | Left gives 5 and each side can be tested on its own with
/// a bitwise AND.
/// </summary>
[Flags]
public enum PosToTarget
{
	None = 0,
	Up = 1,
	Down = 2,
	Left = 4,
	Right = 8
}

public enum PriceType
{
	None,
	Gold,
	Jewel,
	Money,
	/// <summary>
	/// GOLD and JEWEL reuse the values of Gold and Jewel (1 and 2). Either spelling parses to the
	/// same value, and turning that value back into text may give either name.
	/// </summary>
	GOLD = Gold,
	JEWEL = Jewel
}

[Flags]
public enum PropertyType
{
	Hp = 1,
	Attack = 2,
	Score = 4,
	/// <summary>
	/// All is 7 = Hp (1) | Attack (2) | Score (4), so it covers every property bit at once.
	/// </summary>
	All = 7
}

public enum PurchaseShowType
{
	None,
	Normal,
	Prop,
	Box,
	Gift,
	/// <summary>
	/// Size is 5, the count of the members before it; it is not a show type itself.
	/// </summary>
	Size
}

public enum QualityName
{
	L_320,
	H_320,
	L_640,
	H_640,
	L_Max,
	H_Max,
	H_Max_4,
	H_Max_8
}

public enum RoadExteriorType
{
	Exterior_Desert = 1,
	Exterior_Green = 2,
	Endless_Desert = 3,
	Endless_Green = 4
}

internal enum ScoreMissionShowType
{
	None,
	Task,
	Mission,
	Award
}

public enum ScoreSource
{
	Enemy = 1,
	Prop = 2,
	DangerCombo = 3,
	Award = 4
}

public enum SendTime
{
	None,
	Awake,
	OnEnable,
	Start,
	OnDisable,
	OnDestroy,
	Update,
	OnClick
}

public enum ServerOpt
{
	TaskInfo = 1001,
	PlayerInfo = 1002
}

public enum ServerResult
{
	Success,
	Fail,
	TimeOut
}

public enum ShopType
{
	None,
	Shop_Before,
	Shop_Pause,
	Shop_Store,
	Shop_Lottery,
	Shop_Wechat,
	Size,
	/// <summary>
	/// NONE shares 0 with None, so both spellings compare equal.
	/// </summary>
	NONE = None
}

public enum SingleTransformEnum
{
	HightScore
}

public enum SkillFlag
{
	None,
	Hp,
	Spurt,
	Super,
	Size
}

public enum StageItemCenterEvent
{
	EnterCenter,
	LeaveCenter
}

public enum StageType
{
	None,
	Normal,
	Boss,
	LimitLess,
	TypeSize
}

public enum StatisticType
{
	TotalMonsterKilled = 1,
	TotalBossKilled = 2,
	TotalPropGot = 3,
	PassedStageNum = 4,
	FullStarStageNum = 5,
	TotalStarNum = 6,
	EndlessEnterTime = 7,
	MaxScoreInEndless = 8,
	MaxBossKilledInEndless = 9,
	MaxCombo = 10,
	AvatarPurchaseNum = 11,
	DifferentWeaponNum = 12,
	DifferentArmorNum = 13,
	EquipUpgradeNum = 14,
	WeaponUpgradeNum = 15,
	HelmetUpgradeNum = 16,
	ClothUpgradeNum = 17,
	AuxiliaryUpgradeNum = 18,
	AvatarUpgradeNum = 19,
	PerfectStageNum = 20,
	TodayTotalScore = 21,
	TodayTotalGold = 22,
	SpecialCollectItem = 23,
	/// <summary>
	/// ScoreBegin (1000) splits the numbering: the statistics above it run 1 to 23, and the ones
	/// after it start at 1001.
	/// </summary>
	ScoreBegin = 1000,
	TotalScore = 1001,
	SingleScore = 1002,
	TotalDistance = 1003,
	SingleDistance = 1004,
	TotalGold = 1005,
	SingleGold = 1006,
	TotalRevive = 1007,
	SingleRevive = 1008,
	TotalFunctionItem = 1009,
	SingleFunctionItem = 1010,
	TotalKillMonsters = 1011,
	SingleKillMonsters = 1012,
	TotalKillBoss = 1013,
	SingleKillBoss = 1014,
	StageStarNum = 1015,
	SingleDistanceWithoutSkill = 1016,
	SingleDistanceWithoutFunctionItem = 1017,
	TotalCompleteDailyAct = 1018,
	TotalIgniteSkill = 1019,
	TotalSpentGoldCoin = 1020,
	TotalSpentJewel = 1021,
	TotalStatPurchaseSpecificItem = 1022,
	TotalJumpCount = 1023,
	TotalDownSlideCount = 1024,
	SingleJumpCount = 1025,
	SingleDownSlideCount = 1026,
	SingleWeakness = 1027,
	TotalPurchaseTreasure = 1028,
	TotalInGameTreasure = 1029,
	TotalGetTreasure = 1030,
	SingleStatIgniteSpecificProp = 1031,
	TotalStatIgniteSpecificProp = 1032,
	SingleJumpKillMonster = 1033,
	TotalJumpKillMonster = 1034,
	SingleDownKillMonster = 1035,
	TotalDownKillMonster = 1036
}

public enum UnlockType
{
	None,
	金币解锁,
	钻石解锁,
	人民币解锁,
	关卡解锁,
	碎片解锁,
	积分解锁,
	无尽积分解锁
}

public enum UseType
{
	None,
	StartUse,
	ClickUse,
	EndUse,
	PromptlyUse,
	DropBox,
	Size
}

public enum WorthType
{
	Gold = 1,
	Jewel = 402
}

public delegate float getProgress();

public enum pOperator
{
	None,
	Mobile,
	Unicom,
	Telecom
}
