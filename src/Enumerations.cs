/*
 * Declares the shared enums, flag sets, delegates and small interfaces used across the game,
 * covering tutorial guide steps, item and payment kinds, achievements, currencies and reward
 * kinds. None of it holds state or logic. Where values are explicit they survive reordering. Where
 * they are implicit they follow declaration order.
 */
using UnityEngine;
using System.Collections;

#region enum GuideId
/// <summary>
/// Values are set explicitly and run without gaps from 0 to 19, so reordering members keeps every
/// number, and a new entry takes the next free value, 20.
/// </summary>
public enum GuideId
{
    None = 0,
	LevUp = 1,
	AdvanceUp = 2,
	Lottery = 3,
	ChangeEquip = 4,
	RoleLevUp = 5,
	WeaponLevUp = 6,
	WeaponTranslate = 7,
	Endless = 8,
	GIftWish = 9,
	SkillLevUp = 10,
	DailyTask = 11,
	Achieve = 12,
	FirstStage = 13,
    SwitchSkin = 14,
    BuyPet = 15,
    Forge = 16,
    Battle = 17,
    Bridge = 18,
    BuyCar = 19
}
#endregion

#region enum GuideType
public enum GuideType
{
    None,
    OpenWin,
    ClickBtn,
    OpenDlg,
    LevUp,
}
#endregion

#region enum GuideWin
public enum GuideWin
{
    None,
    MainWindow,         // 主窗口
    StagePreWindow,     // 关卡预览
    SelectWindow        // 选择界面
}
#endregion

#region enum GuildBtn
/// <summary>
/// No member has an explicit value, so each takes its declared position starting at None = 0, Store
/// = 1. Inserting a member anywhere but the end renumbers every later member wherever these are
/// held as integers.
/// </summary>
public enum GuideBtn
{ 
    //公共按钮
    None,
    Store,              // 装备商店的按钮
    LevUpWeapon,        // 武器升级的按钮
    LevUpRole,          // 角色升级的按钮
    AdvanceW,           // 库存装备升级按钮
    Advance,            // 装备的进阶
    SelectObject,       // 在实际游戏中选择物体
    SelectObjInBag,     // 在背包中选择物体
    LotteryW,
    Lottery,
    ShowDemos,
    CloseDemos,
    ClickDemos,
    GetAward,           // 领取奖励
    ChangeEquip,        // 更换装备
    SelectEquip,        // 选择装备
    NewStage,           // 开启新地图，引导商店购买装备
    LevupDlg,           // 升级后，消除闪动
    Translate,          // 装备抽取

    // 主界面上的
    BtnEndless,
    StartGame,          // 如果有新东西要出现，开始游戏的时候
    Skill,              // 角色技能
    SkillUnlock,        // 角色技能解锁
    
    // 活动界面
    DailyTask,          // 日常任务
    Achieve,            // 成就界面
    GotDailyAward,      // 领取日常活动奖励
    GetAchieveAward,    // 领取成就奖励

    // 角色选择界面（皮肤和宠物共有的）
    StageModelBtn,      // 切换选项
    CloseBtn,           // 关闭，返回主界面
    // 皮肤界面
    SwitchSkin,         // 选择角色
    SelectSkin,
    BuySkin,            // 购买皮肤
    
    // 宠物界面
    PetBtn,             // 宠物选择按钮
    SelectPet,          // 在模型界面选择宠物
    BuyPet,             // 购买宠物
    
    // 锻造
    ForgeBtn,           // 锻造按钮
    ForgeKnow,
    GoingForge,
    ForgeKnowOther,

    /// <summary>
    /// Each numbered group, Endless0 to Endless2 through BuyCar0 to BuyCar2, shares its stem with a
    /// GuideId member, though nothing here links the two enums.
    /// </summary>
    Endless0,
    Endless1,
    Endless2,

    Battle0,
    Battle1,
    Battle2,

    Bridge0,
    Bridge1,
    Bridge2,
    Bridge3,

    FirstStage0,
    FirstStage1,
    FirstStage2,
    FirstStage3,

    BuyPet0,
    BuyPet1,
    BuyPet2,

    BuyCar0,
    BuyCar1,
    BuyCar2
};
#endregion

#region enum guideDLG
public enum GuideDLG
{
    None,
    Unlock,
    GiftWish,
    CommonSkill
}
#endregion

#region 引导界面上自动消失的提示
public enum GuideTipIdentification
{
    None,
    ScoreLev,
    Achieve,           // 成就提示
    SkillProp,           // 技能提示
    DailyMission,        // 每日任务
    ResetName,           // 改名
    WeeklyMission,       // 每周任务
    Friends,            //好友
    Activity_Collect,        //可抽奖
    competition,        //竞技场
    FriendPush,
    SwitchSkin,               // 可切换皮肤提示
    OpenMission,
    OpenUpLadder,
    OpenOldPlayer,
    OpenSign,
    OpenExchange,
    OpenExchangeGift,
    OpenSingleTimesGift
};
#endregion

#region enum LevupGuide
public enum GuideLevUp
{
    None,
    Role,
    Weapon
}
#endregion

#region FontType
public enum FontType
{
    None,
    Font44_n,
    f2,
    f3,
    f4,
    f5
}
#endregion


#region enum



/// <summary>
/// Starts at 1, so the default value 0 of an unset field is not any named member.
/// </summary>
public enum IconType
{
    Role = 1,
    Equip = 2,
    Prop = 3
}

/// <summary>
/// Each member owns one bit, so they combine with |; for example Quality | Lev is 0x05, and &amp;
/// tests each part separately.
/// </summary>
[System.Flags]
public enum InfoSwitch
{
    Quality = 0x01,
    StarLev = 0x02,
    Lev = 0x04
}


#region ChannelCode

/// <summary>
/// Kinds in the top byte, 0x01000000 to 0x40000000, each take one bit and can be combined. Skin and
/// Pet sit in the second-lowest byte instead.
/// </summary>
[System.Flags]
public enum ItemType
{ 
    Prop            = 0x01000000,
    RoleData        = 0x02000000,
    Random          = 0x04000000,
    ItemList        = 0x08000000,
    S3              = 0x10000000,
    S4              = 0x20000000,
    S5              = 0x40000000,

    /// <summary>
    /// This is the OR of the seven top-byte bits (0x01+0x02+0x04+0x08+0x10+0x20+0x40 = 0x7F), so
    /// value &amp; _CatTrait keeps only those kinds; for example (Prop | Skin) &amp; _CatTrait =
    /// 0x01000000, dropping Skin.
    /// </summary>
    _CatTrait       = 0x7F000000,


    Skin            = 0x00000100,
    Pet             = 0x00000200,

};

public enum PaySDK
{
    NONE = 0,
    Editor = 1,
    YDMM = 2,

    /// <summary>
    /// 360SDK
    /// </summary>
    I360 = 3,
    YiJie = 4,

    AppStore = 5,
	Blend=6,

	NoSDK = 7,
    NoIAP = 8,

	Unicom_Blend=9,

	Telcom_Blend=10,
    // 移动游戏基地
    YDJD = 11,
}

public enum PayType
{ 
    sdkPay=0,
    changeUI=1,
    WeChat=2
}

public enum MMSDK
{ 
    Normal  = 0,
    Qingchun = 1,
    Wanmei = 2,
    Rexue = 3,
    Changwan = 4,
    Jinghua = 5
}

public enum Channel
{ 
    无SDK = 0
}
#endregion




public enum OperaPlatform
{ 
    AppStore = 0,
    MobileMM = 1,
    Game91 = 2,
    Game360 = 3
}

public enum NetWorkState
{ 
    Waiting = 0,
    Success = 1,
    Fail = 2
}

public enum PackType
{ 
    Free = 1,
    Prop = 2,
    Role = 3,
    Purchase = 4,
    DoubleGold = 5,

    RoleSingle = 6
}

/// <summary>
/// Only Up is numbered; the rest follow in order, giving Down = 2 through Skill = 7, so 0 names no
/// member.
/// </summary>
public enum InputMove
{
    Up = 1,
    Down,
    Left,
    Right,
    DoubleClick,
    Click,
    Skill
}

public enum GoodsType
{
    Prop = 0,
    Role = 1,
    Pet = 2,
    Skin = 3,
    Coin = 4
}

public enum CamTarget
{
    Avatar = 0,
    Box = 1,
    StoreWindow = 2
}

public enum LifeTimeMessage
{
    Awake,
    OnEnable,
    Start,
    OnShow,
    OnHide,
    OnDisable,
    OnDestroy,

}

public enum LotteryCost
{
    Lotus = 0,
    Gold = 1,
    Integral = 2,
    Ticket = 3,
    NotEnough = 4
}


/// <summary>
/// Numbered White = 1 to Orange = 5, so a numeric comparison follows declaration order; 0 is not a
/// member.
/// </summary>
public enum EquipQuality
{
    White = 1,
    Green = 2,
    Blue = 3,
    Purple = 4,
    Orange = 5
}
/// <summary>
/// Internal, so it is visible only inside this assembly, unlike the public enums around it.
/// </summary>
internal enum Operat
{
    None,
    DragLeft,
    DragRight,
    ClickLeft,
    ClickRight
}

/// <summary>
/// Both delegates turn a mission item into a string, one taking StageMissionItem and one
/// SceneStageMissionItem, and a method must match the exact parameter type to be assigned.
/// </summary>
internal delegate string GetString(StageMissionItem item);
internal delegate string GetString2(SceneStageMissionItem item);

public enum MissionTag
{
    None = 0,
    Daily = 1,
    Achieve = 2,
    Score = 3
}

public enum MsgType
{ 
    None = 0,
    StageTalk = 1,
    Size = 2
}

#endregion

public enum ActionType
{ 
    EatItem = 1,
    KillMonster = 2
}

public enum AccType
{ 
    Head = 0,
    LeftHand = 1,
    RightHand = 2,
    Waist = 3,
    LeftFoot = 4,
    RightFoot = 5
}

public enum AchieveType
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
    TotalGoldGot = 21
}

public interface GiftParam
{
    int index { get; }
    int num { get; }
}

public interface IPackItem
{
    bool Visit(NSGiftSystem.IPackChacker checker);

    int id { get; }

    bool repeat { get; }

    string name { get; }
}

public interface IGiftInterface
{
    int giftID { get; }

    string picture { get; }

    bool FreeButtom { get; }

    System.Collections.Hashtable ToHashTable();

}
#region enum


public interface ISetRoleChain
{
    int priority { get; }
    bool SetCurRole();

}



public interface IRCameraTarget
{
    Vector3 cameraPos { get; }
    Vector3 lookAtPos { get; }
    Vector3 targetPos { get; }
}



/// <summary>
/// RewardType repeats Gold, Diamond and Lotus at the same positions 0 to 2, so converting between
/// the two through int keeps those three aligned only while both keep this order.
/// </summary>
public enum MoneyType
{
    Gold,
    Diamond,
    Lotus,
}

public enum RewardType
{
    Gold,
    Diamond,
    Lotus,
    WeaponLev,
    ArmorLev,
    FortuneTime,
    GiftPackage,
    GiftPackageName,
    LotusLevUp
};

#endregion
