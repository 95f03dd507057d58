/*
 * Tracks daily tasks through four records: per-task award claims, progress statistics, an
 * activeness score and claimed score boxes. Init must run before Start, because it builds these
 * records and the ActivityRecordTable that combines award record, statistics and config. Start
 * then loads the saved records. Claiming a task adds its activeness and hands prop awards to
 * PropManager. Claiming a box grants its prop items. A DailyTimer day change clears the task
 * claims and statistics.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Game.UI;
using NSDailyActivitySystem;
using ClientTools;


public class DailyActivitySystem : ISubModule,IPurge,IUpdate{
    
    AwardReceiveRecord 	activityAwardRecord;
    ActivityRecordTable recorderContainer;
    ProgressStatistics activityStatis;
    ActiveScore			activeScore;
    ScoreReceiveRecord 	scoreReceiveRecord;
    /// <summary>
    /// Set by Start. It decides whether a day change also reloads the records after clearing them.
    /// </summary>
    bool started = false;


	ConfigDailyActivity __config;
	List<int> activityList;

    DailyTimer dtimer;


    public int curActiveness
    {
        get { return activeScore.score; }
    }

    public int totalActiveness
    {
        get { return __config.GetTotalActiveness(); }
    }


    public void Init()
    {
        __config = Global.Instance.setupMgr.configList.configDailyActivity;
		
        activityAwardRecord = new AwardReceiveRecord();
        activeScore = new ActiveScore();
        activityStatis = new ProgressStatistics(__config.GetMaxLimit());

        recorderContainer = new ActivityRecordTable(activityAwardRecord,activityStatis,__config);
        scoreReceiveRecord = new ScoreReceiveRecord();
        dtimer = DailyTimer.Instance;
        dtimer.OnAcrossDay += HandleOnAcrossDay;

		StatisticTrigger.Instance.Regist(activityStatis);
    }

    public void Purge()
    {
        recorderContainer.Purge();
        // Dropping the singleton makes the next Instance access build a fresh, uninitialised
        // system.
        _instance = null;
    }

    public void Update()
    {
    }

    public void Start()
    {
        LoadRecord();

        started = true;
        recorderContainer.Init();
    }

    public int GetFinishedCount()
    {
        return recorderContainer.GetCanReceiveNum();
    }

    /// <summary>
    /// Returns null for an unknown index. Otherwise the activeness is added and the claim recorded
    /// before any item is granted.
    /// </summary>
    public BaseItem GetAward(int index)
    {
        DailyActivityRecord record = recorderContainer.GetTask(index);

        if (record == null) return null;

        BaseItem award = record.dailyAct.award;

        activeScore.score += record.activeness;

        activityAwardRecord.Record(record.index);

        // Only prop-type awards go to PropManager; other types are just returned to the caller.
        if (award.type.TraitType() == ItemType.Prop)
        {
            if (PropManager.Instance.OnBuyProp(award.id, award.num))
            {
                // The bonus is reported to analytics only when PropManager accepts the prop.
                Umeng.GA.BonusSource source = Umeng.GA.BonusSource.每日任务;
                UMengAPI.BounsGold(award.id, award.num, source);
            }
        }

        return award;
    }

    /// <summary>
    /// Built from the config's activityOrder values on first call and cached afterwards.
    /// </summary>
    public List<int> getActivityList()
    {
		if( activityList == null )
		{
			activityList = new List<int>();
			foreach(var da in __config)
			{
				activityList.Add(da.activityOrder);
			}
		}
		return activityList;
    }

    public DailyActivityRecord GetByActivityIndex(int activityIndex)
    {
        return recorderContainer.GetTask(activityIndex);
    }

    public bool HasGotBox(int index)
    {
        return scoreReceiveRecord.HasReceive(index);
    }


    /// <summary>
    /// Returns an empty list if the box was already claimed. Otherwise the claim is recorded first.
    /// The items are then read from the box config.
    /// </summary>
    public List<BaseItem> GetBoxAward(int index)
    {
        List<BaseItem> items = new List<BaseItem>();

        if (HasGotBox(index))
        {
            return items;
        }

        scoreReceiveRecord.Record(index);

        ConfigDailyActBox box = Global.Instance.setupMgr.configList.configDailyBox;

        // When index equals the configured box count, this clears all box claims, including the
        // one just recorded, and resets the activeness score.
        if (index == box.list.Count)
        {
            ClearDaysRecord();
        }
            

        DailyActBoxItem boxItem = box[index];
        foreach (var item in boxItem.items)
        {
            BaseItem bi = item;
            
            // Only prop items that PropManager accepts end up in the returned list.
            if( bi.type.isProp() && PropManager.Instance.OnBuyProp(bi.id,bi.num) )
            {
                items.Add(bi);
            }

        }

        return items;

    }

    void LoadRecord()
    {
        activityStatis.Load();
        activityAwardRecord.Load();
        scoreReceiveRecord.Load();
        activeScore.Load();
    }

    void ClearRecord()
    {
        activityStatis.ClearRecord();
        activityAwardRecord.ClearRecord();
    }

    void ClearDaysRecord()
    {
        scoreReceiveRecord.Clear();
        activeScore.Clear();
    }

    /// <summary>
    /// Both branches clear task statistics and award claims. After Start they are reloaded too. The
    /// activeness score and box claims are not touched here.
    /// </summary>
    void HandleOnAcrossDay()
    {
        if (started)
        {
            DepthClear();
        }
        else
        {
            ClearRecord();
        }
    }


    void DepthClear()
    {
        ClearRecord();

        LoadRecord();
    }

    /// <summary>
    /// Unsubscribes from day changes. SubModuleMgr calls this before Purge.
    /// </summary>
    public void PrePurge()
    {
        dtimer.OnAcrossDay -= HandleOnAcrossDay;
    }

    private static DailyActivitySystem _instance = null;
    public static DailyActivitySystem Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DailyActivitySystem();
            }
            return _instance;
        }
    }
}
