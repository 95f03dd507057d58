/*
 * Loads a weekly item-collection activity (an id, a start and end time, up to four item/count
 * tasks and one award per task) through FileVersionMgr, which calls back into one of the content's
 * IVersionStrategy methods; each path then raises OnLoadFinish. The lazily created singleton
 * reacts by exposing tasks and awards, loading the player's saved progress through WeeklyRecord,
 * and scheduling timers for activity start, weekly rollover and activity end. While the activity
 * runs, at most one WeeklyStatistic counts pickups of the current week's item into the record and
 * reports back through IRecordUpdate, which the singleton rebroadcasts as events. A task's award
 * can be claimed once its count reaches the target and its claim flag is still false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using NSWeeklyCollectSystem;

/// <summary>
/// property 管理每周统计的道具列表
/// 管理活动的开始与结束
/// 生成统计系统
/// 任务超时处理
/// </summary>
public class WeeklyCollectSystem : ISubModule, IRecordUpdate, IPurge, IUpdate
{

	static WeeklyCollectSystem s_instance;
	public WeeklyCollectSystem() { }

	public static WeeklyCollectSystem Instance
	{
		get
		{
			// Built on first access rather than at class load; every caller of Instance shares
			// this one object and its events.
			if (s_instance == null)
			{
				s_instance = new WeeklyCollectSystem();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Raised after every load outcome, failed ones included, with activity.avalid as the argument.
	/// </summary>
	public Action<bool> OnInitFinish;
	public Action OnActivityStart;
	public Action OnActivityPast;
	public Action OnTaskPast;
	public Action<int, int> OnRecordUpdate;
    public Action OnFinish;

    public bool ValidActivity
    {
        get { return activity.avalid; }
    }

    /// <summary>
    /// Used as the modulus that cycles weeks over tasks; after a valid parse it is between 1 and 4.
    /// </summary>
    public int TaskCount 
    {
        get { return activity.task.Length; }
    }

	/// <summary>
	/// Assigned only in handleOnLoadFinish for valid content; each entry holds an item index in i1
	/// and a target count in i2. HasAward and GetAward check IsNull before indexing.
	/// </summary>
	public ReadOnlyArr<Int_Int> Tasks
	{
		get;
		protected set;
	}

	public ActivityTime time
	{
		get { return activity.time; }
	}

	/// <summary>
	/// Holds one award per task at the same index; the parser rejects award lists whose length
	/// differs from the task count.
	/// </summary>
	public ReadOnlyArr<BaseItem> Awards
	{
		get;
		protected set;
	}


    /// <summary>
    /// Delegates to record, which exists only after a valid load.
    /// </summary>
    public ReadOnlyArr<int> TaskRecord
    {
        get { return record.TaskRecord; }
    }

    public ReadOnlyArr<bool> AwardRecord
    {
        get { return record.AwardRecord; }
    }

    #region ISubModule member

    void ISubModule.Init()
	{
	}

    void ISubModule.Start()
    {
        // Subscribing before the version check matters because the local and default strategy
        // paths raise OnLoadFinish directly, so a load that finishes during the check would
        // otherwise be missed.
        activity.OnLoadFinish += handleOnLoadFinish;
        FileVersionMgr.Instance.CheckVersion_Version(activity);
    }

    void IUpdate.Update()
    {
    }

    void IPurge.PrePurge()
	{
		// Detaches the load handler and releases the statistic's item listener and spawn flag.
		activity.OnLoadFinish -= handleOnLoadFinish;
        if (statistic != null)
        {
            statistic.PrePurge();
        }
	}

	void IPurge.Purge()
	{
	}

    #endregion


    #region IRecordUpdate member

    /// <summary>
    /// The explicit interface members let WeeklyStatistic report progress without public methods;
    /// they only forward to the public events.
    /// </summary>
    void IRecordUpdate.IOnRecordUpdate(int taskIndex, int num)
    {
        CommonFunctions.CallAction(OnRecordUpdate, taskIndex, num);
    }

    void IRecordUpdate.IOnFinish()
    {
        CommonFunctions.CallAction(OnFinish);
    }


    #endregion


    /// <summary>
    /// Weeks elapsed since start select the task, and the count wraps around the task list.
    /// Example: 17 days after start with 3 tasks gives 17/7 = 2, then 2 % 3 = 2; on day 22, 3 % 3 =
    /// 0. Any activity state other than 0 (running) returns -1.
    /// </summary>
    public int GetTaskIndex()
    {
        ActivityTime time = this.time;
        int state = time.GetActivityState();
        if (state == 0)
        {
            TimeSpan timeSpan = time.GetTimeSpan(System.DateTime.Now);
            int tasksPast = timeSpan.Days / 7;
            return tasksPast % TaskCount;
        }
        return -1;
    }

    public bool HasAward()
    {
        // Record arrays are indexed with Tasks' indexes, so their lengths must match the task
        // list.
        if (!activity.avalid || Tasks.IsNull)
        {
            return false;
        }

        bool hasAward = false;
        // 有可领取的奖励
        for (int i = 0; i < Tasks.Length; i++)
        {
            if (TaskRecord[i] >= Tasks[i].i2 && !AwardRecord[i])
            {
                hasAward = true;
                break;
            }
        }

        return hasAward;
    }

    /// <summary>
    /// Returns null for missing or invalid content but an empty list when nothing is claimable.
    /// Every eligible task is claimed in one call, and each claim flag is persisted by RecordAward
    /// as it goes.
    /// </summary>
    public List<BaseItem> GetAward()
    {
        if (!activity.avalid || Tasks.IsNull)
        {
            return null;
        }
        List<BaseItem> res = new List<BaseItem>();
        // 有可领取的奖励
        for (int i = 0; i < Tasks.Length; i++)
        {
            if (TaskRecord[i] >= Tasks[i].i2 && !AwardRecord[i])
            {
                res.AddRange(CommonFunctions.DispatchAward(Awards[i]));
                record.RecordAward(i);
            }
        }
        return res;
    }

    NSWeeklyCollectSystem.WeeklyRecord record;
    /// <summary>
    /// Null whenever no task is being counted, so every use checks it first.
    /// </summary>
    NSWeeklyCollectSystem.WeeklyStatistic statistic;

    /// <summary>
    /// Created together with the singleton so Start can attach the load handler before any load
    /// begins.
    /// </summary>
    NSWeeklyCollectSystem.WeekCollectContent activity = new WeekCollectContent();

    /// <summary>
    /// 详尽的活动信息
    /// </summary>
    public override string ToString()
    {
        return activity.ToString();
    }

	#region event listener

    /// <summary>
    /// Runs after every load outcome. For valid content it rebuilds the views and the record, then
    /// schedules the end and starts counting if the activity is running, or schedules the start if
    /// it has not begun. Any other state gets no timers.
    /// </summary>
    void handleOnLoadFinish()
    {
        if (activity.avalid)
        {
            Tasks = new ReadOnlyArr<Int_Int>(activity.task);
            Awards = new ReadOnlyArr<BaseItem>(activity.items);
            record = new WeeklyRecord(activity);
            // Resets saved progress when the stored activity id differs from this one.
            record.LoadLocalRecord();
            int state = activity.time.GetActivityState();
            if (state == 0)
            {
                // 正在进行
                ListenActivityPast();
                SetUpStatistic();

            }
            else if(state == -1)
            {
                // 未开始
                ListenActivityStart();
            }
        }
        CommonFunctions.CallAction(OnInitFinish, activity.avalid);
    }

    /// <summary>
    /// The rollover timer is armed first, so the next week is still set up when this week's task is
    /// already complete or no index applies.
    /// </summary>
    void SetUpStatistic()
    {
        ListenTaskPast();
        int taskIndex = GetTaskIndex();
        if (taskIndex == -1 || record.IsTaskFinished(taskIndex))
        {
            return;
        }

        // Any earlier statistic must already be purged by the caller; the rollover callback does
        // this before calling here.
        statistic = new WeeklyStatistic(record, activity, this);
        statistic.SetUp(taskIndex);
    }

    /// <summary>
    /// Elapsed time since start is reduced to the negative span left until the next 7-day boundary.
    /// Example: 9 days 6 hours elapsed gives tasksPast = 1, and 9d6h − 14d = −4d18h, so 4d18h is
    /// left. The extra second lands the callback just past the boundary, so GetTaskIndex already
    /// sees the new week.
    /// </summary>
    void ListenTaskPast()
    {
        TimeSpan timeSpan = time.GetTimeSpan(DateTime.Now);
        int tasksPast = (int)timeSpan.TotalDays / 7;
        timeSpan -= new TimeSpan(7 * (tasksPast + 1), 0, 0, 0);
        TimeSpan left = -timeSpan;
        Debugger.Log(string.Format("weekly task left: {0} - {1}:{2:00}:{3:00}", left.Days, left.Hours, left.Minutes, left.Seconds));

        float secondDelta = -(float)timeSpan.TotalSeconds + 1;
        if (secondDelta <= 0)
        {
            return;
        }

        // SetUpStatistic re-arms the following week's timer, so rollovers chain one week at a
        // time.
        GlobalSchedule.Instance.AddSchedule(secondDelta, delegate() {
            if (statistic != null)
            {
                statistic.PrePurge();
            }
            SetUpStatistic();
            CommonFunctions.CallAction(OnTaskPast);
        });
    }

    /// <summary>
    /// Before the start, the elapsed span is negative, so its negation is the wait. Example: a
    /// start 2 hours away gives −7200 s, so the delay is 7201 s. An activity that has already
    /// started schedules nothing here.
    /// </summary>
    void ListenActivityStart()
    {
        TimeSpan timeSpan = activity.time.GetTimeSpan(System.DateTime.Now);
        float secondDelta = -(float)timeSpan.TotalSeconds + 1;

        if (secondDelta <= 0)
        {
            return;
        }

        GlobalSchedule.Instance.AddSchedule(secondDelta, delegate() {
            ListenActivityPast();
            SetUpStatistic();
            CommonFunctions.CallAction(OnActivityStart);
        });
    }

    void ListenActivityPast()
    {
        // A TimeSpan.MaxValue result is treated as having no end to schedule.
        TimeSpan timeSpan = time.GetLeftTime(System.DateTime.Now);
        if (timeSpan == TimeSpan.MaxValue)
        {
            return;
        }
        float secondDelta = (float)timeSpan.TotalSeconds + 1;
        if (secondDelta <= 0)
        {
            return;
        }
        GlobalSchedule.Instance.AddSchedule(secondDelta, delegate() {
            // 活动结束
            if (statistic != null)
            {
                statistic.PrePurge();
            }
            // Cleared so later purges and rollovers find no statistic to release.
            statistic = null;
            CommonFunctions.CallAction(OnActivityPast);
        });
    }

	#endregion
}

namespace NSWeeklyCollectSystem
{
    /// <summary>
    /// Holds the parsed activity definition. Its fields are written only by _ParseFormDictionary
    /// after every check passes, and are reset by _Clear, so a failed parse leaves earlier content
    /// and avalid untouched.
    /// </summary>
    public class WeekCollectContent : IVersionStrategy
    {
        public int id;
        public ActivityTime time;
        public Int_Int[] task;
        public BaseItem[] items;
        public Action OnLoadFinish;

        /// <summary>
        /// Serves as both the version key and the file name, through filename.
        /// </summary>
        private static readonly string Key = "weekCollect";
        string IVersionStrategy.key
        {
            get { return Key; }
        }
        void IVersionStrategy.ServerValid()
        {
            // The download path raises OnLoadFinish itself, from its completion callback.
            DownLoadFromServer();
        }
        void IVersionStrategy.LocalValid()
        {
            LoadLocalActivity();
            if (OnLoadFinish != null)
            {
                OnLoadFinish();
            }
        }
        void IVersionStrategy.DefaultValid()
        {
            LoadDefaultActivity();
            if (OnLoadFinish != null)
            {
                OnLoadFinish();
            }
        }
        void IVersionStrategy.ServerNull()
        {
            // Clears content, removes the cached file and records the version, then reports with
            // avalid false.
            _Clear();
            TextReadAndWrite.DeleteFromPersistenPath(filename);
            FileVersionMgr.Instance.WriteLocalVersion_Version(this);
            if (OnLoadFinish != null)
            {
                OnLoadFinish();
            }
        }

        // 是否已构建
        public bool avalid { get; protected set; }

        /// <summary>
        /// Parses into this same instance, replacing its fields on success, and logs the outcome at
        /// error level either way.
        /// </summary>
        public void CheckTxtFile(TextAsset txt)
        {
            _ParseFormDictionary(_ParseToDictionary(txt));
            if (avalid)
            {
                Debugger.LogError("解析成功");
            }
            else
            {
                Debugger.LogError("解析失败");
            }
        }

        /// <summary>
        /// 从服务器读取新的活动信息
        /// </summary>
        void DownLoadFromServer()
        {
            string url = FileDownloadMgr.DefaultPath + CompileConfig.Instance.bundleVersion + "/" + filename + ".txt";
            // On success the bytes are cached to the persistent path before parsing, so a later
            // LocalValid reads the same file. The local version is written only on success, and
            // OnLoadFinish is raised on failure too.
            FileDownloadMgr.Download(url, delegate(DownloadResult res, WWW www)
            {
                if (res == DownloadResult.Success)
                {
                    TextReadAndWrite.WriteToPersistentPath(filename, www.bytes);
                    // Clearing before the parse means a bad download leaves avalid false rather
                    // than keeping stale content.
                    _Clear();
                    _ParseFormDictionary(_ParseToDictionary(www.bytes));
                    FileVersionMgr.Instance.WriteLocalVersion_Version(this);
                }

                if (OnLoadFinish != null)
                {
                    OnLoadFinish();
                }
            }, 3f);
        }

        /// <summary>
        /// 从本地读取
        /// </summary>
        void LoadLocalActivity()
        {
            _ParseFormDictionary(_ParseToDictionary(TextReadAndWrite.LoadFromPersistenPath(filename)));
        }

        /// <summary>
        /// 读取Default
        /// </summary>
        void LoadDefaultActivity()
        {
            _ParseFormDictionary(_ParseToDictionary(TextReadAndWrite.LoadFromResources(filename)));
        }

        /// <summary>
        /// 详尽的活动信息
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(1024);
            sb.Append("avalid : ");
            sb.Append(avalid);
            if (avalid)
            {
                sb.Append("\nid : ");
                sb.Append(id);
                sb.Append("\ntime : ");
                sb.Append(time.ToString());
                sb.Append("\ntask : ");
                sb.Append(SerializeTool.ListToString(task,0,";"));
                sb.Append("\nawards : ");
                sb.Append(SerializeTool.ListToString(items,0,";"));
            }
            return sb.ToString();
        }

        void _Clear()
        {
            time = null;
            task = null;
            avalid = false;
        }

        /// <summary>
        /// All-or-nothing: it needs an id above 0, a present and parseable startTime, an endTime
        /// that parses (a missing endTime yields MaxValue, which passes), 1 to 4 tasks, and exactly
        /// one award per task. The fields change only after every check passes.
        /// </summary>
        void _ParseFormDictionary(Dictionary<string, string> content)
        {
            if (content == null || content.Count == 0)
            {
                Debugger.LogError("content error");
                return;
            }

            CommonFunctions.FilterCommend(content); 

            int tempId = ParseID(content);
            if (tempId <= 0)
            {
                Debugger.LogError("Error ID :" + tempId);
                return;
            }

            DateTime startTime = ParseTime(content, "startTime");
            if (startTime == DateTime.MaxValue || startTime == DateTime.MinValue)
            {
                Debugger.LogError("Error Start Time : ");
                return;
            }

            DateTime endTime = ParseTime(content, "endTime");
            if (endTime == DateTime.MinValue)
            {
                Debugger.LogError("Error End Time : ");
                return;
            }

            Int_Int[] tempTasks = ParseTaskArr(content);
            if (tempTasks == null || tempTasks.Length == 0)
            {
                return;
            }

            string awardString = null;
            if (!content.TryGetValue("award", out awardString))
            {
                Debugger.LogError("not find award");
                return;
            }
            BaseItem[] tempArr = BaseItem.ParseBaseItem_Arr(awardString);
            if (tempArr == null || tempArr.Length != tempTasks.Length)
            {
                Debugger.LogError("奖励与任务不匹配");
                return;
            }

            id = tempId;
            time = ActivityTime.Create(startTime, endTime);
            task = tempTasks;
            items = tempArr;
            avalid = true;
        }

        int ParseID(Dictionary<string, string> content)
        {
            string idString = null;
            if (content.TryGetValue("id", out idString))
            {
                // A non-numeric id returns -1.
                int tempId;
                if (int.TryParse(idString, out tempId))
                {
                    return tempId;
                }
            }
            return -1;
        }

        /// <summary>
        /// task1 is required. Tasks 2 to 4 are read in order, and the first absent key ends the
        /// list, so a malformed present key rejects everything. Example: keys task1, task2 and
        /// task4 give two tasks, and task4 is ignored.
        /// </summary>
        Int_Int[] ParseTaskArr(Dictionary<string, string> content)
        {
            Int_Int[] tempTask = new Int_Int[4];
            int index = 0;
            if (1 != ParseTask(content, 1, out tempTask[index]))
            {
                Debugger.LogError("ParseTask1Error");
                return null;
            }
            ++index;
            if (-1 == ParseTask(content, 2, out tempTask[index]))
            {
                Debugger.LogError("ParseTask2Error");
                return null;
            }
            if (tempTask[index] != null)
            {
                ++index;
                if (-1 == ParseTask(content, 3, out tempTask[index]))
                {
                    Debugger.LogError("ParseTask3Error");
                    return null;
                }
                if (tempTask[index] != null)
                {
                    ++index;
                    if (-1 == ParseTask(content, 4, out tempTask[index]))
                    {
                        Debugger.LogError("ParseTask4Error");
                        return null;
                    }
                    if (tempTask[index] != null)
                    {
                        ++index;
                    }
                }
            }
            // Copies only the filled prefix, so the result length is the task count.
            Int_Int[] tempRes = new Int_Int[index];
            for (int i = 0; i < tempRes.Length; i++)
            {
                tempRes[i] = tempTask[i];
            }
            return tempRes;
        }

        /// <summary>
        /// Returns 1 with a task, 0 when the key is absent, -1 when malformed: exactly two fields,
        /// an item known to PropManager and a count above 0. Non-numeric fields count as malformed.
        /// </summary>
        int ParseTask(Dictionary<string, string> content, int i, out Int_Int task)
        {
            task = null;
            string taskString = null;
            if (!content.TryGetValue("task" + i, out taskString))
            {
                return 0;
            }
            // Empty pieces are dropped, so the string must split into exactly an item index and a
            // count.
            string[] tempStrings = taskString.Split(Const.stringSplitSymble1, StringSplitOptions.RemoveEmptyEntries);
            if (tempStrings == null || tempStrings.Length != 2)
            {
                return -1;
            }
            int tempInfo;
            if (!int.TryParse(tempStrings[0], out tempInfo) || !CheckPropAvalid(tempInfo))
            {
                return -1;
            }
            int tempNum;
            if (!int.TryParse(tempStrings[1], out tempNum) || tempNum <= 0)
            {
                return -1;
            }
            task = new Int_Int(tempInfo, tempNum);
            return 1;
        }

        DateTime ParseTime(Dictionary<string, string> content, string key)
        {
            string timeString = null;
            if (!content.TryGetValue(key, out timeString))
            {
                // MaxValue signals a missing key and MinValue an unparseable one, which lets
                // callers treat the two cases differently.
                return DateTime.MaxValue;
            }
            // Invariant culture with this exact pattern; a string that doesn't match gives DateTime.MinValue.
            DateTime result;
            if (DateTime.TryParseExact(timeString, "yyyy/MM/dd-HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result))
            {
                return result;
            }
            return DateTime.MinValue;
        }

        bool CheckPropAvalid(int propIndex)
        {
            return PropManager.Instance.getPoppInfo(propIndex) != null;
        }


        /// <summary>
        /// A null asset or byte array yields null, which _ParseFormDictionary then logs as a
        /// content error.
        /// </summary>
        Dictionary<string, string> _ParseToDictionary(TextAsset txt)
        {
            if (txt == null)
            {
                Debugger.Log("no weekly collect activity");
                return null;
            }
            ByteReader tempReader = new ByteReader(txt);
            return tempReader.ReadDictionary();
        }

        Dictionary<string, string> _ParseToDictionary(byte[] txt)
        {
            if (txt == null)
            {
                Debugger.Log("no weekly collect activity");
                return null;
            }
            ByteReader tempReader = new ByteReader(txt);
            return tempReader.ReadDictionary();
        }

        static string filename { get { return Key; } }
    }
    /// <summary>
    /// Stores per-player progress in PlayerData under three keys: the activity id, the comma-joined
    /// pickup counts and the comma-joined claim flags. Both arrays are indexed like activity.task.
    /// </summary>
    class WeeklyRecord
    {
        private WeekCollectContent activity;
        public WeeklyRecord(WeekCollectContent act) 
        {
            activity = act;
        }

        private int[] record;
        private bool[] award;

        private static readonly string Key_Record = "Key_WeeklyCollectRecord";
        private static readonly string Key_ID = "Key_WeeklyCollectID";
        //每个任务的奖励是否已领取
        private static readonly string Key_Award = "Key_Award";

        public ReadOnlyArr<int> TaskRecord
        {
            get;
            protected set;
        }

        public ReadOnlyArr<bool> AwardRecord
        {
            get;
            protected set;
        }

        /// <summary>
        /// If the stored id differs, for example stored 5 while the activity is 6, the saved data
        /// is wiped and zeroed arrays sized to the task count are saved. If the ids match, both
        /// arrays are rebuilt from their saved strings.
        /// </summary>
        public void LoadLocalRecord()
        {
            int localId = PlayerData.GetInt(Key_ID, 0);
            if (localId != activity.id)
            {
                ClearRecord();
                if (activity.id > 0)
                {
                    // 有效id
                    record = new int[activity.task.Length];
                    award = new bool[activity.task.Length];

                    PlayerData.SetInt(Key_ID, activity.id);
                    SaveRecord();
                    PlayerData.SetString(Key_Award, SerializeTool.ListToString(award, 0, ","));
                }

            }
            else
            {
                record = SerializeTool.ParseToArr(int.Parse, PlayerData.GetString(Key_Record, string.Empty), ",");
                award = SerializeTool.ParseToArr(bool.Parse, PlayerData.GetString(Key_Award, string.Empty), ",");
            }

            TaskRecord = new ReadOnlyArr<int>(record);
            AwardRecord = new ReadOnlyArr<bool>(award);
        }

        /// <summary>
        /// Missing data or an out-of-range index count as finished, so SetUpStatistic starts no
        /// counting for them.
        /// </summary>
        public bool IsTaskFinished(int taskIndex)
        {
            if (activity == null)
            {
                Debugger.LogError("activity is null ");
                return true;
            }
            if (record == null)
            {
                Debugger.LogError("error record");
                return true;
            }
            if (activity.task == null)
            {
                Debugger.LogError("error task");
                return true;
            }
            if (record.Length <= taskIndex || activity.task.Length <= taskIndex)
            {
                Debugger.LogError(string.Format("error taskIndex : {0}, record len {1}, task {2}", taskIndex, record.Length, activity.task.Length));
                return true;
            }
            return record[taskIndex] >= activity.task[taskIndex].i2;
        }

        /// <summary>
        /// Persists after every increment, so progress survives an interruption mid-week.
        /// </summary>
        public bool OnRecord(int taskIndex, int num)
        {
            record[taskIndex] += num;
            SaveRecord();
            return IsTaskFinished(taskIndex);
        }

        public void RecordAward(int taskIndex)
        {
            award[taskIndex] = true;
            PlayerData.SetString(Key_Award, SerializeTool.ListToString(award, 0, ","));
        }

        void ClearRecord()
        {
            PlayerData.SetInt(Key_ID, 0);
            PlayerData.SetString(Key_Record, string.Empty);
            PlayerData.SetString(Key_Award, string.Empty);
        }

        void SaveRecord()
        {
            PlayerData.SetString(Key_Record, SerializeTool.ListToString(record, 0, ","));
        }
    }
    /// <summary>
    /// Counts pickups for one task index at a time, where mTaskIndex -1 means idle. SetUp registers
    /// for the item's type and turns on its random spawning; Clear undoes both, and SetUp first
    /// clears any earlier task.
    /// </summary>
    class WeeklyStatistic
    {
        WeeklyRecord mRecord;
        WeekCollectContent mContent;
        IRecordUpdate mRecordUpdate;

        private int mTaskIndex = -1;
        private int mPropIndex = -1;

        public WeeklyStatistic(WeeklyRecord record, WeekCollectContent content, IRecordUpdate upd)
        {
            this.mRecord = record;
            this.mContent = content;
            this.mRecordUpdate = upd;
        }

        public void SetUp(int taskIndex)
        {
            if (mTaskIndex != -1)
            {
                Clear();
            }
            mTaskIndex = taskIndex;
            PropInfo info = PropManager.Instance.getPoppInfo(mContent.task[mTaskIndex].i1);
            mPropIndex = info.PropIndex;
            PropManager.Instance.RegistEvent(info.PropType, cb_OnEatProp);
            PropManager.Instance.SetPropRandomEnable(info.PropIndex, true);
        }

        public void PrePurge()
        {
            if (mTaskIndex != -1)
            {
                Clear();
                mTaskIndex = -1;
            }
        }

        void Clear()
        {
            PropInfo info = PropManager.Instance.getPoppInfo(mContent.task[mTaskIndex].i1);
            PropManager.Instance.RemoveEvent(info.PropType, cb_OnEatProp);
            PropManager.Instance.SetPropRandomEnable(info.PropIndex, false);
        }

        void cb_OnEatProp(PropInfo pInfo)
        {
            // The event fires per item type, so pickups of other items of the same type are
            // filtered out by exact index.
            if (pInfo.PropIndex != mPropIndex)
            {
                return;
            }
            bool isFinished = mRecord.OnRecord(mTaskIndex, 1);
            mRecordUpdate.IOnRecordUpdate(mTaskIndex, mRecord.TaskRecord[mTaskIndex]);
            // On completion it notifies, then unregisters and goes idle, so further pickups that
            // week are not counted.
            if (isFinished)
            {
                mRecordUpdate.IOnFinish();
                Clear();
                mTaskIndex = -1;
            }
        }
    }
}
