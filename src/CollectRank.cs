/*
 * Tracks limited-time collection ranking events on the client. It keeps the server's active and
 * awarding event lists, persists them and per-event pickup counts in PlayerData, and exchanges
 * ladder data, contact details, award claims and count uploads with the server. Both Load (run
 * from Init) and OnReceivingCollectList feed RebuildActiveEventID, which rebuilds the lookup
 * tables, switches random drops for event props and starts reloading event assets. Every request
 * goes through SendPacket_Coroutine; callers then read WaitPacket.Responded to decide whether to
 * process a reply. Pickups accumulate in dictCollectAddCount, are saved at once, and are zeroed as
 * they are uploaded.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using DotaProto;
using ProtoBuf;
using CollectRankInfo = DotaProto.CollectRankInfo;
using CollectRankLadderInfo = DotaProto.CollectRankLadderInfo;

public class CollectRank : Singleton<CollectRank> {

    /// <summary>
    /// Lifecycle of an event as computed by QueryState from list membership and the current time.
    /// </summary>
    public enum State
    {
        NotStarted,
        Active,
        Awarding,
        AlreadyEnded,
    }

    /// <summary>
    /// The active and awarding keys hold ';'-terminated base64 protobuf entries, and the count key
    /// holds "EventID:Count;" pairs.
    /// </summary>
    private const string Key_CollectRankActive = "CollectRankActive";
    private const string Key_CollectRankAwarding = "CollectRankAwarding";
    private const string Key_CollectCount = "CollectAddCount";

    /// <summary>
    /// Static and replaced wholesale by each server list response. Load and RebuildActiveEventID
    /// iterate these lists, so they must be non-null there.
    /// </summary>
    public static List<CollectRankInfo> listActive = null;
    public static List<CollectRankInfo> listAwarding = null;

    /// <summary>
    /// Holds both active and awarding events; an EventID present in both lists ends up mapped to
    /// the awarding entry.
    /// </summary>
    private Dictionary<int, CollectRankInfo> dictEventID_CollectInfo = new Dictionary<int, CollectRankInfo>();
    /// <summary>
    /// Holds only active events, so prop lookups never see events that are merely awarding.
    /// </summary>
    private Dictionary<int, CollectRankInfo> dictPropIdx_CollectInfo = new Dictionary<int, CollectRankInfo>();
    /// <summary>
    /// Filled only by QueryCollectLadder_Coroutine. Uploading contact details and claiming an award
    /// both return early for an event that has no entry here.
    /// </summary>
    private Dictionary<int, CollectRankLadderInfo> dictEventID_LadderInfo = new Dictionary<int, CollectRankLadderInfo>();

    /// <summary>
    /// Pickups not yet uploaded, keyed by EventID. Only entries for active events are written to
    /// disk.
    /// </summary>
    private Dictionary<int, EncInt> dictCollectAddCount = new Dictionary<int, EncInt>();
    private HashSet<int> ActiveEventID = new HashSet<int>();

    /// <summary>
    /// Static asset tables, filled asynchronously by ReloadAssets_Coroutine, so they may be empty
    /// for a while after every rebuild.
    /// </summary>
    private static Dictionary<int, VersionCollect> dictEventID_Assets = new Dictionary<int, VersionCollect>();
    private static Dictionary<int, VersionCollect> dictPropIdx_Assets = new Dictionary<int, VersionCollect>();

    public static System.Action onNetworkError = null;
    public static System.Action onEventInfoRefreshed = null;

    public bool IsAnyActiveEvents()
    {
        return (listActive != null) && listActive.Count > 0;
    }

    public static System.DateTime TimeConfigToDateTime(TimeConfig config) 
    {
        return new System.DateTime(config.year, config.month, config.day, config.hour, config.min, config.sec);
    }

    /// <summary>
    /// Checks run in order: Active, then Awarding, then NotStarted, otherwise AlreadyEnded.
    /// Example: start 10:00, rank end 12:00, award end 14:00, now 13:00, with the info in both
    /// lists: the Active test fails on rank end and Awarding is returned. The same info found in
    /// neither list at 11:00 gives AlreadyEnded.
    /// </summary>
    public static State QueryState(CollectRankInfo info) 
    {
        if (info == null)
            return State.NotStarted;

        System.DateTime StartTime = TimeConfigToDateTime(info.StartTime);
        System.DateTime RankEndTime = TimeConfigToDateTime(info.RankEndTime);
        System.DateTime AwardEndTime = TimeConfigToDateTime(info.AwardEndTime);

        // 获取服务器/本地时间
        System.DateTime Now = System.DateTime.Now;
        // Server time is preferred once it is known, so a changed device clock does not move event
        // windows.
        if (ServerTimeSystem.Instance.HasServerTime) {    // If has Server DateTime
            Now = ServerTimeSystem.Instance.ServerTime;
        }

        if ((listActive != null) && listActive.Contains(info) && (Now >= StartTime) && (Now <= RankEndTime))
        {
            return State.Active;
        }

        if ((listAwarding != null) && listAwarding.Contains(info) && (Now <= AwardEndTime))
        {
            return State.Awarding;
        }

        if (Now < StartTime) {
            return State.NotStarted;
        }

        return State.AlreadyEnded;    // 已经结束，彻底完成活动
    }

    // 获取活动大图标
    public Texture2D GetBigIcon(int EventID) {
        VersionCollect vc = GetVCFromEventID(EventID);
        return vc != null ? vc.BigIcon : null;
    }

    // 获取活动小图标
    public Texture2D GetSmallIcon(int EventID) {
        VersionCollect vc = GetVCFromEventID(EventID);
        return vc != null ? vc.SmallIcon : null;
    }

    // 获取活动基本信息
    public CollectRankInfo GetCollectInfo(int EventID) {
        CollectRankInfo ret = null;
        dictEventID_CollectInfo.TryGetValue(EventID, out ret);
        return ret;
    }

    // 获取积分排行榜信息
    public CollectRankLadderInfo GetLadderInfo(int EventID) {
        CollectRankLadderInfo ret = null;
        dictEventID_LadderInfo.TryGetValue(EventID, out ret);
        return ret;
    }

    // 请求最新活动列表
    public void QueryCollectList()
    {
        StartCoroutine(QueryCollectList_Coroutine());
    }

    private IEnumerator QueryCollectList_Coroutine()
    {
        SocketDriver.WaitPacket WaitRespond = new SocketDriver.WaitPacket();
        // The list query carries no payload. A missing reply has already raised onNetworkError
        // inside SendPacket_Coroutine.
        yield return StartCoroutine(SendPacket_Coroutine(OptCode.QueryCollectList_C2S, null, WaitRespond));
        if (!WaitRespond.Responded)
        {
            yield break;
        }

        // 处理结果
        OnReceivingCollectList(WaitRespond.ResponseProtoData);

        // 注册服务器推送协议
        PacketDispatcher.Instance.Register(OptCode.QueryCollectList_C2S, OnReceivingCollectList);
    }

    /// <summary>
    /// Replaces both lists, rebuilds the tables, saves the lists and counts with Save(false), then
    /// notifies listeners.
    /// </summary>
    private void OnReceivingCollectList(IExtensible protoData)
    {
        QueryCollectList protoResult = protoData as QueryCollectList;

        listActive = protoResult.listActive;
        listAwarding = protoResult.listAwarding;
        Debug.Log("listActive count:" + listActive.Count);
        Debug.Log("listAwarding count:" + listAwarding.Count);

        // 重建哈希表
        RebuildActiveEventID();
        Save(false);

        if (onEventInfoRefreshed != null)
        {
            onEventInfoRefreshed();
        }
    }

    // 请求积分排行榜数据
    public IEnumerator QueryCollectLadder_Coroutine(int iEventID, System.Action<Respond_S2C> onResult)
    {
        // 不处于列表中
        if (!dictEventID_CollectInfo.ContainsKey(iEventID))
            yield break;

        // 构造请求
        CollectRankLadderInfo request = new CollectRankLadderInfo();
        // Only events present in dictEventID_CollectInfo (active or awarding) get this far.
        request.EventID = iEventID;

        // 发送，并等待回复
        SocketDriver.WaitPacket WaitRespond = new SocketDriver.WaitPacket();
        yield return StartCoroutine(SendPacket_Coroutine(OptCode.QueryCollectRankLadder_C2S, request, WaitRespond));
        if (!WaitRespond.Responded)
        {
            yield break;
        }

        // 处理结果
        CollectRankLadderInfo data = WaitRespond.ResponseProtoData as CollectRankLadderInfo;
        // Stored under the EventID in the reply rather than the one requested.
        dictEventID_LadderInfo[data.EventID] = data;

        if (onResult != null) {
            onResult(data.result);
        }
    }

    // 上传补全的联系方式
    public IEnumerator UploadContactInfo_Coroutine(int iEventID, 
        string realName, 
        string phoneNumber,
        string QQ, 
        string address,
        string mail, 
        System.Action<Respond_S2C> onResult
    )
    {
        // 不处于排行榜列表中
        if (!dictEventID_LadderInfo.ContainsKey(iEventID))
            yield break;

        // 构造请求
        UploadCollectContactInfo request = new UploadCollectContactInfo();
        // Only the event, real name, phone number and QQ are placed in the request.
        request.EventID = iEventID;
        request.RealName = realName;
        request.PhoneNumber = phoneNumber;
        request.QQ = QQ;

        // 发送，并等待回复
        SocketDriver.WaitPacket WaitRespond = new SocketDriver.WaitPacket();
        yield return StartCoroutine(SendPacket_Coroutine(OptCode.UploadCollectContactInfo_C2S, request, WaitRespond));
        if (!WaitRespond.Responded)
        {
            yield break;
        }

        // 处理结果
        UploadCollectContactInfo data = WaitRespond.ResponseProtoData as UploadCollectContactInfo;
        // The cached AwardInfo is updated from the server's echoed values, not from the arguments
        // passed in.
        dictEventID_LadderInfo[iEventID].AwardInfo.QQ = data.QQ;
        dictEventID_LadderInfo[iEventID].AwardInfo.PhoneNumber = data.PhoneNumber;
        dictEventID_LadderInfo[iEventID].AwardInfo.RealName = data.RealName;

        if (onResult != null) {
            onResult(data.result);
        }
    }

    // 请求领取积分排行榜奖励
    public IEnumerator RequestCollectAward_Coroutine(int iEventID, System.Action<RequestCollectRankAward> onResult)
    {
        // 不处于列表中，或者已经兑换了道具（不再有请求的必要）
        if (!dictEventID_LadderInfo.ContainsKey(iEventID) || dictEventID_LadderInfo[iEventID].AwardInfo.Awarded)
            yield break;

        // 构造请求
        RequestCollectRankAward request = new RequestCollectRankAward();
        // Already-awarded events were filtered out above, so a repeated claim for a known award
        // sends nothing.
        request.EventID = iEventID;

        // 发送，并等待回复
        SocketDriver.WaitPacket WaitRespond = new SocketDriver.WaitPacket();
        yield return StartCoroutine(SendPacket_Coroutine(OptCode.RequestCollectRankAward_C2S, request, WaitRespond));

        if (!WaitRespond.Responded)
        {
            yield break;
        }

        // 处理结果
        RequestCollectRankAward data = WaitRespond.ResponseProtoData as RequestCollectRankAward;
        // Awarded is set only on success, so a failed claim can be retried. The callback receives
        // the full reply in both cases.
        if (data.result == Respond_S2C.Succeeded)
        {
            dictEventID_LadderInfo[data.EventID].AwardInfo.Awarded = true;
        }

        if (onResult != null) {
            onResult(data);
        }
    }

    /// <summary>
    /// Shared transport for every request. A connection attempt always runs first. If the socket is
    /// still down, or RPC_Coroutine (passed 5f) leaves waitPacket unanswered, onNetworkError fires
    /// once.
    /// </summary>
    private IEnumerator SendPacket_Coroutine(OptCode optCode, IExtensible protoData, SocketDriver.WaitPacket waitPacket)
    {
        // 无论有没有连接都进行尝试
        yield return StartCoroutine(SocketDriver.instance.TryConnection_Coroutine());

        bool NetworkError = true;
        if (SocketDriver.instance.IsConnected())
        {
            NetworkError = false;

            yield return StartCoroutine(SocketDriver.instance.RPC_Coroutine(optCode, protoData, waitPacket, 5f));
            NetworkError = !waitPacket.Responded;
        }

        if (NetworkError && (onNetworkError != null))
        {
            onNetworkError();
        }
    }

    // 反序列化活动信息
    private CollectRankInfo ConvertFrombase64(string data)
    {
        // Returns null for bad base64 or protobuf data. Load skips nulls, so one corrupt entry
        // drops only that event.
        CollectRankInfo result = null;
        try
        {
            byte[] dataBytes = System.Convert.FromBase64String(data);
            using (MemoryStream resStream = new MemoryStream(dataBytes))
            {
                result = Serializer.Deserialize<CollectRankInfo>(resStream);
            }
        }
        catch (System.Exception e)
        {
            Debugger.LogError(e.Message);
            result = null;
        }

        return result;
    }


    /// <summary>
    /// Old active props are disabled before the tables are cleared, because the clear discards the
    /// only record of them. Clearing first would leave ended events' props enabled in random drops.
    /// </summary>
    private void RebuildActiveEventID() {
        // 更新掉落配置的随机开关
        foreach (KeyValuePair<int, CollectRankInfo> pair in dictPropIdx_CollectInfo) {
            PropManager.Instance.SetPropRandomEnable(pair.Key, false);
        }
        ActiveEventID.Clear();
        dictEventID_CollectInfo.Clear();
        dictPropIdx_CollectInfo.Clear();
        foreach (CollectRankInfo info in listActive) {
            ActiveEventID.Add(info.EventID);
            dictPropIdx_CollectInfo[info.PropIndex] = info;
            PropManager.Instance.SetPropRandomEnable(info.PropIndex, true);
            dictEventID_CollectInfo[info.EventID] = info;
        }
        // Awarding entries are added after active ones and overwrite any shared EventID. They
        // never enter ActiveEventID or the prop table.
        foreach (CollectRankInfo info in listAwarding) {
            dictEventID_CollectInfo[info.EventID] = info;
        }

        // 重新加载活动所使用的资源（大小图标等）
        ReloadAssets();
    }

    protected override void Init() {
        // Restores the last saved state so that events work before any server reply arrives.
        Load();
    }

    public void Load() {
        // 加载 Active 的活跃列表
        listActive = new List<CollectRankInfo>();
        string strActive = PlayerData.GetString(Key_CollectRankActive, string.Empty);
        if (strActive.Length > 0) {
            // RemoveEmptyEntries drops the empty string after the trailing ';' written by Save.
            string[] strActive_List = strActive.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string strInfo in strActive_List) {
                CollectRankInfo info = ConvertFrombase64(strInfo);
                if (info != null) {
                    listActive.Add(info);
                }
            }
        }

        // 加载 Awarding 的待领取列表        
        listAwarding = new List<CollectRankInfo>();
        string strAwarding = PlayerData.GetString(Key_CollectRankAwarding, string.Empty);
        if (strAwarding.Length > 0) {
            string[] strAwarding_List = strAwarding.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string strInfo in strAwarding_List) {
                CollectRankInfo info = ConvertFrombase64(strInfo);
                if (info != null) {
                    listAwarding.Add(info);
                }
            }
        }

        // 建立哈希表
        RebuildActiveEventID();

        // 加载已收集的次数
        dictCollectAddCount.Clear();
        string strCount = PlayerData.GetString(Key_CollectCount, string.Empty);
        // Example: "12:3;15:x;20:1;" with only 12 and 20 active gives {12:3, 20:1}. The unparsable
        // entry is dropped, as is any pair whose event is no longer active.
        string[] arrayCount = strCount.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string strPair in arrayCount) {
            string[] arrayPair = strPair.Split(new char[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (arrayPair.Length >= 2) {
                int iEventID = 0;
                int iAddCount = 0;
                if (int.TryParse(arrayPair[0], out iEventID) &&
                    int.TryParse(arrayPair[1], out iAddCount) &&
                    ActiveEventID.Contains(iEventID)
                )
                {
                    dictCollectAddCount[iEventID] = (EncInt)iAddCount;
                }
            }
        }
        // Gives every active event an entry, starting at zero when nothing was saved.
        foreach (int iEventID in ActiveEventID) {
            if (!dictCollectAddCount.ContainsKey(iEventID)) {
                dictCollectAddCount[iEventID] = (EncInt)0;
            }
        }
    }

    /// <summary>
    /// When onlySaveCount is true only the count string is rewritten, which avoids reserializing
    /// every event on each pickup.
    /// </summary>
    private void Save(bool onlySaveCount)
    {
        // 保存 Active 列表
        if (!onlySaveCount) {
            StringBuilder sbActive = new StringBuilder();
            foreach (CollectRankInfo info in listActive) {
                using (MemoryStream stream = new MemoryStream()) {
                    Serializer.Serialize(stream, info);
                    sbActive.Append(System.Convert.ToBase64String(stream.ToArray()));
                    sbActive.Append(';');
                }
            }
            PlayerData.SetString(Key_CollectRankActive, sbActive.ToString());

            // 保存 Awarding 列表
            StringBuilder sbAwarding = new StringBuilder();
            foreach (CollectRankInfo info in listAwarding) {
                using (MemoryStream stream = new MemoryStream()) {
                    Serializer.Serialize(stream, info);
                    sbAwarding.Append(System.Convert.ToBase64String(stream.ToArray()));
                    sbAwarding.Append(';');
                }
            }
            PlayerData.SetString(Key_CollectRankAwarding, sbAwarding.ToString());
        }


        // 保存已收集次数
        StringBuilder sbCount = new StringBuilder();
        foreach (KeyValuePair<int, EncInt> pair in dictCollectAddCount) {
            // Counts for events no longer active are left out, so they are not reloaded on the
            // next start.
            if (!ActiveEventID.Contains(pair.Key))
                continue; // 不保存非活跃活动的收集数目
            sbCount.Append(pair.Key);
            sbCount.Append(':');
            sbCount.Append((int)pair.Value);
            sbCount.Append(';');
        }
        PlayerData.SetString(Key_CollectCount, sbCount.ToString());
    }

    // 拾取到特殊道具，因此增加收集活动的次数
    public void OnSpecialCollectItem(int iPropIndex, int iAddCount = 1)
    {
        // Every active event using this prop is credited, so two events sharing a PropIndex both
        // gain iAddCount.
        foreach (CollectRankInfo info in listActive) {
            if (info.PropIndex == iPropIndex) {
                if (dictCollectAddCount.ContainsKey(info.EventID)) {
                    dictCollectAddCount[info.EventID] = (EncInt)((int)dictCollectAddCount[info.EventID] + iAddCount);
                }
                else {
                    dictCollectAddCount[info.EventID] = (EncInt)iAddCount;
                }
            }
        }

        // Saved immediately so pickups survive a restart before they are uploaded.
        Save(true);
    }
    

    public void UploadAddCollectCount() {
        StartCoroutine(UploadAddCollectCount_Coroutine());
    }

    private IEnumerator UploadAddCollectCount_Coroutine() {

        // 尝试链接，如果链接不上就算了，下次启动的时候会再上传
        yield return StartCoroutine(SocketDriver.instance.TryConnection_Coroutine());
        // With no connection nothing is cleared, and the saved counts wait for a later upload.
        if (!SocketDriver.instance.IsConnected()) {
            yield break;
        }

        foreach (CollectRankInfo info in listActive) {
            // Events with no entry, or a count of zero or less, are skipped.
            EncInt addCount = (EncInt)0;
            if (!dictCollectAddCount.TryGetValue(info.EventID, out addCount) ||
                (int)addCount <= 0
            )
            {
                continue;
            }

            UploadAddCollectCount request = new UploadAddCollectCount();
            request.EventID = info.EventID;
            request.AddCount = (int)addCount;
            request.PropIndex = info.PropIndex;
            // Zeroed and saved before sending. Example: a count of 3 goes out as AddCount 3 while
            // 0 is stored locally, whether or not the server replies.
            dictCollectAddCount[info.EventID] = (EncInt)0;
            Save(true);

            // A fresh WaitPacket is used and then discarded; the reply is not inspected.
            yield return StartCoroutine(SendPacket_Coroutine(OptCode.UploadAddCollectCount_C2S, request, new SocketDriver.WaitPacket()));
        }
    }

    // 检查并替换默认道具的模型
    public void CheckPropReplacement(PropInfo propInfo, GameObject propObj) {
        // Only props with a loaded VersionCollect are touched, and the replacement goes through a
        // CollectReplace found among the prop's children.
        int iPropIndex = propInfo.PropIndex;
        if (dictPropIdx_Assets.ContainsKey(iPropIndex)) {
            // 该道具可能需要换模型，道具二次替换器
            CollectReplace collectReplacer = propObj.GetComponentInChildren<CollectReplace>();
            if (collectReplacer) {
                collectReplacer.OnRefreshAsset(dictPropIdx_Assets[iPropIndex]);
            } else {
                Debugger.LogError("道具 [" + propObj.name + "] 缺少CollectReplace组件！");
            }
        }
    }

    // 查询对应活动编号的资源
    public VersionCollect GetVCFromEventID(int EventID) {
        VersionCollect ret = null;
        dictEventID_Assets.TryGetValue(EventID, out ret);
        return ret;
    }

    // 重新加载资源
    public void ReloadAssets() {
        StartCoroutine(ReloadAssets_Coroutine());
    }

    /// <summary>
    /// Clears the static tables first, then loads assets one event at a time. Events with an empty
    /// RefAsset, a failed load, or no VersionCollect component get no icons or replacement.
    /// </summary>
    private IEnumerator ReloadAssets_Coroutine() {
        dictEventID_Assets.Clear();
        dictPropIdx_Assets.Clear();
        Debug.Log("dictEventID_CollectInfo: " + dictEventID_CollectInfo.Count);
        foreach (CollectRankInfo info in dictEventID_CollectInfo.Values) {
            if (string.IsNullOrEmpty(info.RefAsset)) {
                continue;
            }

            // 加载VersionCollect
            AssetLoader assetLoader = new AssetLoader();
            yield return StartCoroutine(assetLoader.LoadAsset(info.RefAsset));
            GameObject loadedObj = assetLoader.loadedGameObject;

            // 无效
            if (!loadedObj) {
                continue;
            }

            // 获取组件
            VersionCollect vc = loadedObj.GetComponent<VersionCollect>();

            // 没有该组件
            if (!vc) {
                continue;
            }

            // 找到该活动对应的资源
            dictEventID_Assets[info.EventID] = vc;

            // Only active events register a prop asset, since only they appear in
            // dictPropIdx_CollectInfo.
            if (dictPropIdx_CollectInfo.ContainsKey(info.PropIndex)) {
                dictPropIdx_Assets[info.PropIndex] = vc;
            }
        }
    }

    // GM后门：直接修改活动收集进度
    public void TestCollectCount(int EventID, int CollectCount) {
        // Unknown events are ignored. The request is sent once with Send, with no reply awaited.
        if (!dictEventID_CollectInfo.ContainsKey(EventID))
            return;

        TestCollectCount requestBody = new TestCollectCount();
        requestBody.EventID = EventID;
        requestBody.CollectCount = CollectCount;
        SocketDriver.instance.Send(OptCode.TestCollectCount_C2S, requestBody);
    }

    protected void OnDestroy()
    {
        base.OnDestroy();
        // Removes the push handler registered in QueryCollectList_Coroutine.
        PacketDispatcher.Instance.Deregister(this);
    }


}
