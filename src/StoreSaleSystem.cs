/*
 * Decides whether store purchases are on sale, using a sale config loaded asynchronously as an
 * asset together with per-purchase buy counts. Start loads the buy record and starts the config
 * coroutine. If asset bundle downloads are not finished, it also subscribes so that a newly
 * downloaded config triggers a reload. IsOnSale checks each item's parsed start and end times
 * against server time, or against local time guarded by the cached server time. Any exception
 * there turns enable off for the whole system. IsValidOnSale also requires the recorded buy count
 * to be below the item's limit.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;

public class StoreSaleSystem : ISubModule, IPurge, IUpdate
{
    private static StoreSaleSystem s_instance = null;

    public static StoreSaleSystem Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new StoreSaleSystem();
            }
            return s_instance;
        }
    }
    private static readonly string configName = "ConfigStoreSale";

    /// <summary>
    /// This is null until the load coroutine finishes, and null again after Clear. GetSaleInfo and
    /// GetActivityTime index it without a null check.
    /// </summary>
    ConfigStoreSale __config;

    void ISubModule.Init()
    {
    }

    void ISubModule.Start()
    {
        _record.Init();
        LoadLocalConfig();
        if (AssetBundleManager.Instance.hasDone)
        {
            return;
        }
        AssetBundleManager.Instance.OnDownloadFinish += OnUpdateFinish;
        // Tracks the subscription so PrePurge only unsubscribes when one was made.
        registed = true;
    }

    void IUpdate.Update()
    {
    }

    void IPurge.PrePurge()
    {
        if (registed)
        {
            AssetBundleManager.Instance.OnDownloadFinish -= OnUpdateFinish;
        }
    }
    void IPurge.Purge()
    {
        s_instance = null;
    }

    bool IsOnSale(int purchaseIndex)
    {
        if (!enable)
        {
            return false;
        }
        try
        {
            if (__config == null)
            {
                throw new Exception("商店促销不可用！！！");
            }
            StoreSaleItem item = __config[purchaseIndex];
            if (item == null)
            {
                return false;
            }
            ActivityTime time = GetActivityTime(purchaseIndex);
            if (ServerTimeSystem.Instance.HasServerTime)
            {
                // An activity state of 0 counts as on sale, and any other state does not.
                return time.GetActivityState(ServerTimeSystem.Instance.ServerTime) == 0;
            }
            else
            {
                // Without live server time, a known cached server time that gives state 1 returns
                // false before local time is consulted. Otherwise the local clock decides.
                DateTime cache = ServerTimeSystem.Instance.CacheServerTime;
                if (cache != DateTime.MinValue && time.GetActivityState(cache) == 1)
                {
                    return false;
                }
                return time.GetActivityState() == 0;
            }
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
            // Any failure, including a config that has not loaded, turns enable off, so later
            // calls return false until a load succeeds.
            enable = false;
            return false;
        }
    }

    public bool IsValidOnSale(int purchaseIndex)
    {
        if (IsOnSale(purchaseIndex))
        {
            int total = Instance.GetRecordNum(purchaseIndex);
            StoreSaleItem item = Instance.GetSaleInfo(purchaseIndex);
            // For example, with countLimit 3 and 2 recorded buys the item is valid; after a third
            // buy, 3 > 3 is false.
            return item.countLimit > total;
        }
        return false;
    }

    /// <summary>
    /// True when the loaded sale config lists the purchase, whether its sale runs now or not.
    /// </summary>
    public bool HasSale(int purchaseIndex)
    {
        return enable && __config != null && __config[purchaseIndex] != null;
    }

    public TimeSpan LeftTime(int purchaseIndex)
    {
        if(!IsOnSale(purchaseIndex))
        {
            // TimeSpan.MinValue means the purchase is not on sale.
            return TimeSpan.MinValue;
        }
        ActivityTime time = GetActivityTime(purchaseIndex);
        if (ServerTimeSystem.Instance.HasServerTime)
        {
            return time.GetLeftTime(ServerTimeSystem.Instance.ServerTime);
        }
        else
        {
            // Unlike IsOnSale, this falls back to the local clock without checking the cached
            // server time.
            return time.GetLeftTime(DateTime.Now);
        }
    }

    public StoreSaleItem GetSaleInfo(int purchaseIndex)
    {
        return __config[purchaseIndex];
    }

    public ActivityTime GetActivityTime(int purchaseindex)
    {
        ActivityTime time = null;
        // Times are parsed once per index and cached until the config is cleared for a reload.
        if (!_timeDict.TryGetValue(purchaseindex, out time))
        {
            StoreSaleItem item = __config[purchaseindex];
            if(item == null)
            {
                Debugger.LogError("Error purcahse Index : " + purchaseindex);
                return null;
            }
            // Both strings must match yyyy/MM/dd-HH:mm:ss exactly, or ParseExact throws.
            time = ActivityTime.Create(ParseDateTime(item.startTime), ParseDateTime(item.endTime));
            _timeDict[purchaseindex] = time;
        }
        return time;
    }


    #region record
    private NSStoreSaleSystem.BuyTimesRecord _record = new NSStoreSaleSystem.BuyTimesRecord();
    public void RecordNum(int purchaseIndex,int num = 1)
    {
        _record.Record(purchaseIndex,num);
    }

    public int GetRecordNum(int purchaseIndex)
    {
        return _record.GetCount(purchaseIndex);
    }
    #endregion

    #region 处理本地配置文件


    void LoadLocalConfig()
    {
        SceneControl.Instance.StartCoroutine(_LoadLocalConfig_Coroutine());
    }

    IEnumerator _LoadLocalConfig_Coroutine()
    {
        AssetLoader assetLoader = new AssetLoader();
        yield return SceneControl.Instance.StartCoroutine(assetLoader.LoadAsset(configName));
        try
        {
            __config = assetLoader.loadedGameObject.GetComponent<VersionControl_StoreSale>().config;
            // enable is set before CheckRecord because GetValidList calls IsOnSale, which returns
            // false while enable is off.
            enable = true;
            // Buy counts for purchases not currently on sale are dropped, so a later sale with the
            // same index starts counting from zero.
            _record.CheckRecord(GetValidList());
        }
        catch(Exception e)
        {
            Debugger.LogError(e.Message);
            enable = false;
        }
    }

    List<int> GetValidList()
    {
        if(__config == null)
        {
            return null;
        }
        ReadOnlyArr<StoreSaleItem> arr = __config.saleList;
        if (arr == null || arr.IsNull || arr.Length == 0)
        {
            return null;
        }
        List<int> res = new List<int>();
        for(int i = 0;i < arr.Length;++i)
        {
            if(IsOnSale(arr[i].purchaseIndex))
            {
                res.Add(arr[i].purchaseIndex);
            }
        }
        return res;
    }

    void Clear()
    {
        __config = null;
        _timeDict.Clear();
    }

    void ReLoad()
    {
        // Clearing the cached times makes the new config's start and end times get parsed again.
        Clear();
        LoadLocalConfig();
    }

    void OnUpdateFinish(List<VersionInfo> list)
    {
        // Unsubscribes on the first download finish, whatever it contains, so only one batch is
        // ever checked.
        AssetBundleManager.Instance.OnDownloadFinish -= OnUpdateFinish;
        registed = false;
        if (list == null || list.Count == 0)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Name == configName)
            {
                ReLoad();
                break;
            }
        }
    }
    #endregion

    #region 辅助

    static DateTime ParseDateTime(string t)
    {
        return DateTime.ParseExact(t, "yyyy/MM/dd-HH:mm:ss", CultureInfo.InvariantCulture);
    }
    #endregion

    #region Platform
    private Dictionary<int, ActivityTime> _timeDict = new Dictionary<int, ActivityTime>();
    private bool registed = false;

    public bool enable
    {
        get;
        protected set;
    }

    #endregion

}
