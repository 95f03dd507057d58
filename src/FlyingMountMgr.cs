/*
 * Tracks which flying mounts the player owns, at what level, and which one is equipped or on
 * display, and persists this through PlayerData. LoadFlyingMountStatus must run before the other
 * members, since they read the dicFlyingMounts it creates. AddFlyingMount and BuyFlyingMount equip
 * and save, while SwitchFlyingMount changes only the displayed mount. Level data comes from
 * ConfigFlyingMountInfo, and UI listeners hear about buys and display changes through eventDict.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

public class FlyingMountMgr
{
    private const string Key_FlyingMountStatus = "FlyingMountStatus";
    /// <summary>
    /// Stores the last owned mount shown or equipped; when the status string is loaded, this value
    /// replaces the index written in that string.
    /// </summary>
    private const string Key_BeforeIndex = "Key_BeforeIndex";
    // static members
    private static FlyingMountMgr _instance;

    /// <summary>
    /// Maps each owned mount index to its owned level, which starts at 1.
    /// </summary>
    public Dictionary<int, int> dicFlyingMounts;
    ConfigFlyingMountInfo configFlyingMount;
    /// <summary>
    /// 0 means nothing is equipped yet; CurFlyingMountIndex then falls back to an owned mount.
    /// </summary>
    private int _curFlyingMountIndex = 0;

    /// <summary>
    /// -1 means unset; ShowFlyingMountIndex then falls back to the equipped mount.
    /// </summary>
    private int _showFlyingMountIndex = -1;

    public enum EventCode : int
    {
        AddFlyingMount = 0,
        ShowFlyingMountOnStage,
        HideFlyingMountOnStage,
    }

    // static interface
    //singleton
    public static FlyingMountMgr Instance
    {
        get
        {
            if (_instance == null) _instance = new FlyingMountMgr();
            return _instance;
        }
    }

    private FlyingMountMgr()
    {
        // The config is captured once here, so it must already be loaded when Instance is first
        // read.
        configFlyingMount = Global.Instance.setupMgr.configList.configflyingMount;
    }

    // group of two : flying index, flying lev
    public void LoadFlyingMountStatus()
    {
        dicFlyingMounts = new Dictionary<int, int>();
        // On the first entry into the game, mount 3 is granted and equipped. AddFlyingMount saves
        // at once, so the string read next is the one it just wrote.
        if (!PlayerData.GetBool(SceneGen.TheFirstEnterGame, false))
        {
            AddFlyingMount(3);
        }

        string data = PlayerData.GetString(Key_FlyingMountStatus, string.Empty);
        ParsePetByString(data, ref dicFlyingMounts, true);
    }

    public void SaveFlyingMountStatus()
    {
        // The format is "current:index, level;index, level;". For example, mount 3 equipped with
        // {3: 2, 5: 1} saves "3:3, 2;5, 1;".
        string dataSave = string.Format("{0}:", _curFlyingMountIndex);
        foreach (KeyValuePair<int, int> kvp in dicFlyingMounts)
        {
            dataSave += string.Format("{0}, {1};", kvp.Key, kvp.Value);
        }
        PlayerData.SetInt(Key_BeforeIndex, _curFlyingMountIndex);
        PlayerData.SetString(Key_FlyingMountStatus, dataSave);
    }

    public bool isOwnFlyingMount(int iFlyingIndex, int iFlyingLevel)
    {
        return dicFlyingMounts.ContainsKey(iFlyingIndex) && dicFlyingMounts[iFlyingIndex] >= iFlyingLevel;
    }

    /// <summary>
    /// 这个方法和BuyFlyingMount不一样
    /// AddFlyingMount 在获取任务奖励的情况下默认装备
    /// BuyFlyingMount 购买以后要选择装备
    /// </summary>
    public void AddFlyingMount(int iFlingIndex)
    {
        // 已经是装备,或者取不到数据
        if (iFlingIndex == _curFlyingMountIndex || configFlyingMount.GetFlyingMountInfo(iFlingIndex, 1) == null)
            return;

        // A mount already owned keeps its level, while a new one starts at level 1; either way it
        // becomes the equipped mount.
        if (!dicFlyingMounts.ContainsKey(iFlingIndex))
        {
            dicFlyingMounts.Add(iFlingIndex, 1);
        }

        _curFlyingMountIndex = iFlingIndex;
        SaveFlyingMountStatus();
    }

    // 展示飞行器 在商店界面选着view 的时候用到
    public void SwitchFlyingMount(int index)
    {
        if (configFlyingMount.GetFlyingMountInfo(index, 1) == null)
            return;

        // Only the display index changes here; the equipped mount stays as it is.
        _showFlyingMountIndex = index;
        // 用户拥有的飞行器就记录下来
        if (isOwnFlyingMount(_showFlyingMountIndex, 1))
        {
            PlayerData.SetInt(Key_BeforeIndex, _showFlyingMountIndex);
        }
        // 通知个人飞行豚面版作更新
        eventDict.Execute(EventCode.ShowFlyingMountOnStage);
    }

    public void BuyFlyingMount(int index)
    {
        // 1 已经装上了这个index 的飞行器 2. 取不到飞行器数据
        if (index == _curFlyingMountIndex || configFlyingMount.GetFlyingMountInfo(index, 1) == null)
            return;

        if (!dicFlyingMounts.ContainsKey(index))
        {
            dicFlyingMounts.Add(index, 1);
        }

        _curFlyingMountIndex = index;
        SaveFlyingMountStatus();

        // 购买了飞行器
        eventDict.Execute(EventCode.AddFlyingMount);
    }

    public void HideFlyingMount()
    {
        eventDict.Execute(EventCode.HideFlyingMountOnStage);
    }

    public void FlyingMountLeveUp(int index)
    {
        // The index must already be owned, as the indexer throws KeyNotFoundException otherwise.
        // At the config's top level nothing changes and nothing is saved.
        if (!configFlyingMount.IsFlyingMountMaxLevel(index, dicFlyingMounts[index]))
        {
            ++dicFlyingMounts[index];
            SaveFlyingMountStatus();
        }
    }

    public bool IsFlyingMountAtMaxLevel(int index)
    {
        return configFlyingMount.IsFlyingMountMaxLevel(index, dicFlyingMounts[index]);
    }

    /// <summary>
    /// 返回装备的指定飞行器的等级
    /// 没有装备就返回0
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetOwnFlyingMountLev(int index)
    {
        if (dicFlyingMounts.ContainsKey(index))
        {
            return dicFlyingMounts[index];
        }

        return 0;
    }

    public FlyingMountInfo GetFlyingMountInfo(int index, int level)
    {
        if (isOwnFlyingMount(index, level))
            return configFlyingMount.GetFlyingMountInfo(index, level);

        return null;
    }

    public FlyingMountInfo GetFlyingMountInfoIgnoreWon(int index, int level)
    {
        return configFlyingMount.GetFlyingMountInfo(index, level);
    }

    public void ShowOwnFlyingMount()
    {
    }

    public FlyingMountInfo GetCurOwnFlyingMount()
    {
        // Returns the config row for the owned level; for example, equipped mount 5 owned at level
        // 2 gives its level 2 row.
        if (isOwnFlyingMount(CurFlyingMountIndex, 1))
            return configFlyingMount.GetFlyingMountInfo(CurFlyingMountIndex, dicFlyingMounts[CurFlyingMountIndex]);
        return null;
    }

    public int CurFlyingMountIndex
    {
        get
        {
            // When nothing is equipped, this lazily picks the first key the dictionary enumerates
            // and keeps it.
            if (_curFlyingMountIndex == 0 && dicFlyingMounts.Count > 0)
            {
                _curFlyingMountIndex = dicFlyingMounts.Keys.First();
            }

            return _curFlyingMountIndex;
        }
        set { _curFlyingMountIndex = value; }
    }

    public int ShowFlyingMountIndex
    {
        get
        {
            if (_showFlyingMountIndex == -1)
            {
                // Falls back to the equipped mount, which may itself be 0 when nothing is owned.
                _showFlyingMountIndex = CurFlyingMountIndex;
            }
            return _showFlyingMountIndex;
        }
        set { _showFlyingMountIndex = value; }
    }

    void ParsePetByString(string data, ref Dictionary<int, int> dic, bool checkExist)
    {
        if (data == null || data.Length == 0)
            return;

        string[] strs = data.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
        string str = string.Empty;
        // With a "current:" prefix, the equipped index comes from Key_BeforeIndex rather than from
        // the prefix itself. A string without ':' is read as pairs only.
        if (strs.Length >= 2)
        {
            _curFlyingMountIndex = PlayerData.GetInt(Key_BeforeIndex, 0);
            str = strs[1];
        }
        else
        {
            str = strs[0];
        }

        if (str == null)
            return;


        string[] splits = str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string split in splits)
        {
            string[] splitSplit = split.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (splitSplit.Length >= 2)
            {
                // int.Parse accepts the space left after ',' in saved pairs. checkExist keeps
                // entries already present, such as a mount just granted, instead of throwing on a
                // duplicate key.
                int index = int.Parse(splitSplit[0]);
                int flyingMountLev = int.Parse(splitSplit[1]);
                if (!checkExist || !dic.ContainsKey(index))
                    dic.Add(index, flyingMountLev);
            }
        }
    }

    private EventDictionary<EventCode> mEventDict;
    public EventDictionary<EventCode> eventDict
    {
        get
        {
            // Created on first use, so listeners and Execute calls share one dictionary per
            // manager.
            if (mEventDict == null)
                mEventDict = EventDictionary<EventCode>.Create();
            return mEventDict;
        }
    }

}
