/*
 * Defines the contracts that game systems implement to plug into one another: input handling,
 * event dispatch, persistence, energy and power counters, role data, statistics, sub-module
 * lifecycle and UI mounting. It also holds a download-result enum, three delegate types and the
 * OptCode message numbers. Nothing here holds state; each interface only fixes the members an
 * implementer must supply and callers may rely on.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IKeyDelegate
{
    KeyCode keyCode{ get;}
    string desc{ get;}
    System.Action del{ get;}
}

#region
public enum DownloadResult
{
    Success,
    TimeOut,
    Error
}
#endregion



#region delegate

public delegate void MessageCB();

public delegate void LoadingCb();

/// <summary>
/// Generic callback taking one argument of type T, so one delegate type serves events with any
/// payload.
/// </summary>
public delegate void EventHander<T>(T t);

#endregion

#region interface

internal interface IBtnNotifyCheck
{
    bool HasNotify();
    int NotifyNum();
}

public interface IConfig
{
    void resetData(List<List<string>> data);
}

public interface IDataPersistence
{
    void Read();
    void Save();
}

public interface IDealInput
{
    void DealOnDrag(Vector2 delta);
    void DealOnClick(Vector2 pos);
    void DealOnPress(bool b);
}

/// <summary>
/// The event argument defaults to null, so dispatchEvent(eve) alone is valid, and a listener
/// registered with registEvent may then receive a null IEvent.
/// </summary>
public interface IDispatcher
{
    void registEvent(string eve, Events.Listener cb);
    void dispatchEvent(string eve, Events.IEvent e = null);
    void removeEvent(string eve, Events.Listener cb);
}

public interface IDrawHP
{
    void onUpdateHp(float hp);
    void onDie();
    void onDestroy();
}

public interface IEnergy
{
    int curEnergy { get; }
    int fullEnergy { get; }
    System.TimeSpan leftTime { get; }
    bool expendEnergy(int pow);
    void addEnergy(int pow);
    void setEnergyFull();
    bool isEnergyFull { get; }
}

public interface IFont
{
    int size { get; }
    Color color { get; }
    UILabel.Effect effect { get; }
    float x { get; }
    float y { get; }
    Color effectColor { get; }
    string name { get; }
}

public interface ILotteryBox
{
    int purchaseIndex { get; }
    int id { get; }
    bool Spend();
    BasePrice price { get; }
    string imgNormal { get; }
    string imgFree { get; }
    string desc { get; }
    int[] demoItems { get; }
}

public interface IOnRoleChange
{
    void tOut();
    void tIn();
    void tUpdate();
}

public interface IOneByOne
{
    int priority { get; }
    void Execute(IteratorOneByOne it);
}

/// <summary>
/// Close in shape to IEnergy, but leftTime here is an int rather than a TimeSpan. expendPow reports
/// no success, unlike expendEnergy, so hasEnoughPow is the way to test beforehand.
/// </summary>
public interface IPowMgr
{
    bool hasEnoughPow(int pow);
    void expendPow(int pow);
    void resetPow();
    int curPow { get; }
    int allPow { get; }
    int leftTime { get; }
    void update();
    void addPow(int pow);
    void setPowFull();
    bool isFullPow { get; }
}

public interface IPurge
{
    void PrePurge();
    void Purge();
}

public interface IRePos
{
    void RePos(UIStoreItem item);
}

public interface IRenderCameralistener
{
    void handleOnDrag(Vector2 delta);
    void handleOnClick();
    void handleOnPress(bool press);
}

public interface IRoleAbility
{
    int scoreBuff { get; }
    float spurtBuff { get; }
    float flyBuff { get; }
    float magnetBuff { get; }
    int attack { get; }
    int defense { get; }
    int Hp { get; }
    int levelUpCost { get; }
    int lev { get; }
}

public interface IRoleAdvance
{
    int advanceLev { get; }
    int advanceCost { get; }
    void AdvanceLevUp();
    int costMatNum { get; }
    bool isMaxAdvcanceLev { get; }
    int propertyExt { get; }
}

public interface IRoleInfo
{
    string picName { get; }
    Role.Type roleType { get; }
    string modelName { get; }
    string roleName { get; }
    int price { get; }
    int roleIndex { get; }
    string desc { get; }
    int abilityIndex { get; }
    int advanceIndex { get; }
}

public interface IScoreTaskRecord
{
    bool IsNULL { get; }
    ScoreTask taskInfo { get; }
    int GetTaskProgerss();
    bool IsFinished();
}

public interface IStatistic
{
    void OnTrigger(StatisticType type);
    void OnTrigger(StatisticType type, int val);
    void OnTrigger(StatisticType type, int itemID, int val);
}

/// <summary>
/// Implementers must also supply PrePurge, Purge and Update from the inherited interfaces, so any
/// ISubModule is usable wherever an IPurge or IUpdate is expected.
/// </summary>
public interface ISubModule : IPurge, IUpdate
{
    void Init();
    void Start();
}

public interface ISubUIRegist
{
    void Regist();
    void Remove();
}

/// <summary>
/// Marked obsolete, so each use raises a warning pointing to IUIMount.
/// </summary>
[System.Obsolete("use IUIMount instead")]
public interface IUI
{
    System.Action onShow { get; set; }
    System.Action onHide { get; set; }
    System.Action onCreate { get; set; }
    System.Action onDestroy { get; set; }
    void OnShow();
    void OnHide();
    void OnCreate();
    void OnDest();
    void Show();
    void ResetTransform(Transform junct);
}

public interface IUIControl
{
    void Init();
    void RegistEvents();
    void RemoveEvents();
    bool CheckUIName(UIWindowId s, out string name);
    void RemoveUIGroup(UIGroup grp);
    void OnConfigLoadFinish();
}

/// <summary>
/// IUIMount and IUIWindow declare the same three members but are distinct types. An object
/// implementing one cannot be passed where the other is required unless it implements both.
/// </summary>
public interface IUIMount
{
    void Show();
    void Hide();
    GameObject getGameObject { get; }
}

public interface IUISelectRoleModel
{
    void Selected();
    void UnSelected();
}

public interface IUIWindow
{
    void Show();
    void Hide();
    GameObject getGameObject { get; }
}

public interface IUpdate
{
    void Update();
}

public interface IVersionStrategy
{
    string key { get; }
    void ServerValid();
    void LocalValid();
    void DefaultValid();
    void ServerNull();
}

#endregion

#region enum OptCode
/// <summary>
/// Numbers are explicit and grouped by hundreds (1–2, 98–99, 101–116, 201–205 with 299, 301–306),
/// so reordering members changes nothing. 106 is not used.
/// </summary>
public enum OptCode
{
    NoOp = 0,
    Handshake = 1,
    RequestServerTime_C2S = 2,
    SetFakeUserInfo_C2S = 98,
    TestRequest_C2S = 99,
    UpdateAndRequestEndlessScore_C2S = 101,
    QueryLadder_C2S = 102,
    QueryYesterdayRankAwardList_C2S = 103,
    RequestYesterdayRankAward_C2S = 104,
    ChangeAvatarName_C2S = 105,
    UpdateScoreMissionID_C2S = 107,
    InviteFriendRequest_C2S = 108,
    RespondFriendInvitation_C2S = 109,
    RemoveFriend_C2S = 110,
    RequestFriendList_C2S = 111,
    FetchFriendAward_C2S = 112,
    QuerySocialInfo_C2S = 113,
    UploadSingleScore_C2S = 114,
    RequestRecoFriends_C2S = 115,
    AcceptRecoFriends_C2S = 116,
    QueryCollectList_C2S = 201,
    UploadAddCollectCount_C2S = 202,
    QueryCollectRankLadder_C2S = 203,
    RequestCollectRankAward_C2S = 204,
    UploadCollectContactInfo_C2S = 205,
    QueryActiveArena_C2S = 301,
    UploadArenaScore_C2S = 302,
    QueryArenaLadder_C2S = 303,
    RequestArenaAward_C2S = 304,
    UploadArenaContactInfo_C2S = 305,
    RequestCatchingList_C2S = 306,
    /// <summary>
    /// Listed last but numbered 299, inside the 2xx group.
    /// </summary>
    TestCollectCount_C2S = 299
}
#endregion
