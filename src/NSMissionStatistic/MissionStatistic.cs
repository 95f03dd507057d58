/*
 * Tracks mission statistics per type and saves them all as one string. Each type is routed to one
 * of three strategies. Max records keep the largest value seen, add records sum positive values,
 * and indexed records sum values per item id, but only for ids that were registered. Triggers go
 * through eventDict to whichever record handlers are registered for the type, so a type counts
 * only after it has been registered or loaded. Every change marks one shared DirtyFlag and reports
 * the new total through OnStatisticUpdate. Callers poll dirty and call ResetDirty after saving
 * ToString's output, which LoadRecords reads back.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using NSMissionStatistic;

public class MissionStatistic:IStatisticUpateDelegate, IStatistic
{
    /// <summary>
    /// None means the type has no strategy; the other three values choose records_max, records_add
    /// or records_withIndex.
    /// </summary>
    public enum StatisticStrategy
    {
        None = 0,
        StatisticMax = 1,
        StatisticAdd = 2,
        StatisticAdd_index = 3
    }

    /// <summary>
    /// Internal dispatch from triggers to records; OnStatisticUpdate is the separate public event
    /// that receives the resulting totals.
    /// </summary>
    private EventDictionary<StatisticType, int, int> eventDict;
    public EventDictionary<StatisticType, int, int> OnStatisticUpdate = EventDictionary<StatisticType, int, int>.Create();
    StringBuilder strBuff = new StringBuilder(1024);
    
    IStatisticStrategy records_max;
    IStatisticStrategy records_add;
    IStatisticStrategy records_withIndex;


    static readonly string[] split1 = new string[] { "|*|" };
    static readonly string[] split2 = new string[] { "|#|" };
    static readonly string head1 = "max";
    static readonly string head2 = "add";
    static readonly string head3 = "index";
    /// <summary>
    /// One flag shared by every strategy and record, so a change anywhere marks the whole object
    /// dirty.
    /// </summary>
    DirtyFlag _dirty=new DirtyFlag();

    public MissionStatistic()
    {
        eventDict = EventDictionary<StatisticType, int, int>.Create();
        // The max and add strategies use the same class and differ only in the record factory.
        // Passing this lets each record report totals back through OnStatisticUpdate below.
        records_max = new Strategy_Num(eventDict, _dirty, num => { return new MissionRecord_Max(_dirty, num,this); });
        records_add = new Strategy_Num(eventDict, _dirty, num => { return new MissionRecord_Add(_dirty, num, this); });
        records_withIndex = new Strategy_Id_Num(eventDict, _dirty, (dirty, nums) => { return new MissionRecord_Id_Add(dirty,nums, this); });
    }

    /// <summary>
    /// Sends item id 0 and value 0. Add and indexed records ignore a value of 0, and a max record
    /// changes only if its count is negative.
    /// </summary>
    void IStatistic.OnTrigger(StatisticType type)
    {
        eventDict.Execute(type, 0, 0);
    }
    /// <summary>
    /// The item id is fixed at 0, so indexed records react only if id 0 is tracked.
    /// </summary>
    void IStatistic.OnTrigger(StatisticType type,int val)
    {
        eventDict.Execute(type, 0, val);
    }
    void IStatistic.OnTrigger(StatisticType type,int itemID,int val)
    {
        eventDict.Execute(type, itemID, val);
    }

    void IStatisticUpateDelegate.OnStatisticUpdate(StatisticType type, int itemId, int val)
    {
        OnStatisticUpdate.Execute(type, itemId, val);
    }

    /// <summary>
    /// index is used only by the indexed strategy; registering an already present max or add type
    /// leaves its count unchanged.
    /// </summary>
    public void RegistStatisticType(StatisticType type,int index=0)
    {
        StatisticStrategy strategy = GetStrategyFromType(type);
        switch (strategy)
        {
            case StatisticStrategy.StatisticMax:
                records_max.SetUpStatisticType(type,index);
                break;
            case StatisticStrategy.StatisticAdd:
                records_add.SetUpStatisticType(type,index);
                break;
            case StatisticStrategy.StatisticAdd_index:
                records_withIndex.SetUpStatisticType(type, index);
                break;
            default:
                // Unmapped types are logged and otherwise ignored, here and in the two methods
                // below.
                Debugger.LogError("error strategy: " + strategy);
                break;
        }
    }
    public void RemoveStatistiType( StatisticType type, int index = 0)
    {
        StatisticStrategy strategy = GetStrategyFromType(type);
        switch (strategy)
        {
            case StatisticStrategy.StatisticMax:
                records_max.RemoveStatisticType(type, index);
                break;
            case StatisticStrategy.StatisticAdd:
                records_add.RemoveStatisticType(type, index);
                break;
            case StatisticStrategy.StatisticAdd_index:
                records_withIndex.RemoveStatisticType(type, index);
                break;
            default:
                Debugger.LogError("error strategy: " + strategy);
                break;
        }
    }

    /// <summary>
    /// Returns -1 when the type has no strategy or is not registered, or, for indexed types, when
    /// the item id is not tracked.
    /// </summary>
    public int GetStatisticNum(StatisticType type,int index=0)
    {
        StatisticStrategy strategy = GetStrategyFromType(type);
        int result=-1;
        switch (strategy)
        {
            case StatisticStrategy.StatisticMax:
                result= records_max.GetStatisticNum(type,index);
                break;
            case StatisticStrategy.StatisticAdd:
                result= records_add.GetStatisticNum(type, index);
                break;
            case StatisticStrategy.StatisticAdd_index:
                result = records_withIndex.GetStatisticNum(type, index);
                break;
            default:
                Debugger.LogError("error strategy: " + strategy);
                break;
        }
        return result;
    }

    /// <summary>
    /// Expects sections of the form head|*|body joined by |#|, as ToString writes. A section with
    /// an unknown head is ignored. An empty body such as "max|*|" splits into a single part and is
    /// skipped.
    /// </summary>
    public void LoadRecords(string str)
    {
        var arr = str.Split(split2, StringSplitOptions.RemoveEmptyEntries);
        if (arr == null || arr.Length == 0)
        {
            return;
        }

        for (int i = 0; i < arr.Length; ++i)
        {
            var recordArr = arr[i].Split(split1, StringSplitOptions.RemoveEmptyEntries);
            if (recordArr == null || recordArr.Length != 2)
            {
                continue;
            }
            // Strategies skip types they already hold while loading, so loading after registration
            // keeps the current counts rather than the saved ones.
            if (recordArr[0].Equals(head1))
            {
                records_max.LoadFromString(recordArr[1]);
            }
            else if (recordArr[0].Equals(head2))
            {
                records_add.LoadFromString(recordArr[1]);

            }
            else if (recordArr[0].Equals(head3))
            {
                records_withIndex.LoadFromString(recordArr[1]);
            }
        }
    }

    public bool dirty
    {
        get { return _dirty.dirty; }

    }

    public void ResetDirty()
    {
        _dirty.Reset();
    }

    /// <summary>
    /// Writes max, add and index sections in that fixed order, with |#| between them and none after
    /// the last.
    /// </summary>
    public override string ToString()
    {
        strBuff.Length = 0;
        strBuff.Append(head1);
        strBuff.Append(split1[0]);
        records_max.ToStringBuffer(strBuff);
        strBuff.Append(split2[0]);

        strBuff.Append(head2);
        strBuff.Append(split1[0]);
        records_add.ToStringBuffer(strBuff);
        strBuff.Append(split2[0]);

        strBuff.Append(head3);
        strBuff.Append(split1[0]);
        records_withIndex.ToStringBuffer(strBuff);

        return strBuff.ToString();
    }

    /// <summary>
    /// SpecialCollectItem maps to the indexed strategy. Other types above ScoreBegin map to max
    /// when their enum name starts with "Single" or the type is StageStarNum, and to add otherwise.
    /// Types at or below ScoreBegin are logged and return None.
    /// </summary>
    private static StatisticStrategy GetStrategyFromType(StatisticType type)
    {
        StatisticStrategy strategy = StatisticStrategy.None;
        switch (type)
        {
            case StatisticType.SpecialCollectItem:
                strategy = StatisticStrategy.StatisticAdd_index;
                break;
            default:
                if (type > StatisticType.ScoreBegin)
                {
                    // The choice reads the enum member's name, so renaming a member can move it to
                    // a different strategy.
                    strategy = type.ToString().StartsWith("Single") || type == StatisticType.StageStarNum ? StatisticStrategy.StatisticMax : StatisticStrategy.StatisticAdd;
                    break;
                }
                Debugger.LogError("error type : " + type);
                break;
        }
        return strategy;
    }
}


namespace NSMissionStatistic
{

    /// <summary>
    /// Holds one IRecord per type and ignores index arguments. A record's handler is hooked into
    /// eventDict under its type when the record is created and unhooked when it is removed.
    /// </summary>
    class Strategy_Num : IStatisticStrategy
    {
        private Dictionary<StatisticType, IRecord> record = new Dictionary<StatisticType, IRecord>();

        private EventDictionary<StatisticType, int, int> eventDict;
        private DirtyFlag mDirty;
        private Func<int, IRecord> mFactory;

        public Strategy_Num(EventDictionary<StatisticType, int, int> eType, DirtyFlag dirty, Func<int, IRecord> factory)
        {
            eventDict = eType;
            mDirty = dirty;
            mFactory = factory;
        }

        /// <summary>
        /// A type already present is left untouched, which preserves its count.
        /// </summary>
        void IStatisticStrategy.SetUpStatisticType(StatisticType type, int index)
        {
            if (record.ContainsKey(type))
            {
                return;
            }
            CreateRecord(type, 0);
        }

        int IStatisticStrategy.GetStatisticNum(StatisticType type, int index)
        {
            IRecord tempVal = null;
            if (!record.TryGetValue(type, out tempVal))
            {
                return -1;
            }
            return tempVal.curCount;
        }
        /// <summary>
        /// The body lists the enum's integer value, stringSplitSymble1 and a count, with
        /// stringSplitSymble2 after each pair. A pair without exactly two parts is skipped, and
        /// int.Parse throws on text that is not a number.
        /// </summary>
        void IStatisticStrategy.LoadFromString(string str)
        {
            var arr = str.Split(Const.stringSplitSymble2, StringSplitOptions.RemoveEmptyEntries);
            if (arr == null || arr.Length == 0)
            {
                return;
            }

            for (int i = 0; i < arr.Length; ++i)
            {
                var eachArr = arr[i].Split(Const.stringSplitSymble1, StringSplitOptions.RemoveEmptyEntries);
                if (eachArr == null || eachArr.Length != 2)
                {
                    continue;
                }
                StatisticType type = (StatisticType)int.Parse(eachArr[0]);
                int num = int.Parse(eachArr[1]);
                if (record.ContainsKey(type))
                {
                    continue;
                }
                CreateRecord(type, num);
            }
        }

        void IStatisticStrategy.ToStringBuffer(StringBuilder buffer)
        {
            foreach (var kv in record)
            {
                buffer.Append((int)kv.Key);
                buffer.Append(Const.stringSplitSymble1);
                buffer.Append(kv.Value.ToString());
                buffer.Append(Const.stringSplitSymble2);
            }
        }
        /// <summary>
        /// Unhooks the record's handler so later triggers for the type are no longer counted, and
        /// marks the flag dirty.
        /// </summary>
        void IStatisticStrategy.RemoveStatisticType(StatisticType type, int index)
        {
            if (!record.ContainsKey(type))
            {
                return;
            }
            var tempVal = record[type];
            record.Remove(type);
            eventDict.RemoveEvent(type, tempVal.handleOnStatistic);
            mDirty.Dirty();
        }


        /// <summary>
        /// Used by both registration and loading, so loading any max or add record also marks the
        /// flag dirty.
        /// </summary>
        private IRecord CreateRecord(StatisticType type, int num)
        {
            IRecord tempVal = mFactory(num);
            record[type] = tempVal;
            eventDict.RegistEvent(type, tempVal.handleOnStatistic);
            mDirty.Dirty();
            return tempVal;
        }
    }

    /// <summary>
    /// Holds one indexed record per type; each SetUpStatisticType call adds another item id to
    /// track under that type.
    /// </summary>
    class Strategy_Id_Num : IStatisticStrategy
    {
        private Dictionary<StatisticType, IRecordWithIndex> record = new Dictionary<StatisticType, IRecordWithIndex>();

        private EventDictionary<StatisticType, int, int> eventDict;
        private DirtyFlag mDirty;
        private Func<DirtyFlag, Dictionary<int, int>, MissionRecord_Id_Add> mFactory;

        public Strategy_Id_Num(EventDictionary<StatisticType, int, int> eType,DirtyFlag dirty, Func<DirtyFlag, Dictionary<int, int>, MissionRecord_Id_Add> factory)
        {
            eventDict = eType;
            mDirty = dirty;
            mFactory = factory;
        }

        /// <summary>
        /// The first call for a type creates an empty record and hooks its handler. Every call then
        /// adds the index with count 0 unless it is already tracked.
        /// </summary>
        void IStatisticStrategy.SetUpStatisticType(StatisticType type, int index)
        {
            
            IRecordWithIndex existRecord = null;
            if (!record.TryGetValue(type, out existRecord))
            {
                existRecord = mFactory(mDirty,new Dictionary<int, int>());
                record[type] = existRecord;
                mDirty.Dirty();
                eventDict.RegistEvent(type, existRecord.handleOnStatistic);
            }
            existRecord.AddItemIndex(index);
        }

        int IStatisticStrategy.GetStatisticNum(StatisticType type, int index)
        {
            IRecordWithIndex tempVal = null;
            if (!record.TryGetValue(type, out tempVal))
            {
                return -1;
            }
            return tempVal.GetCurNum(index);
        }
        /// <summary>
        /// The body lists the type value, stringSplitSymble3 and a dictionary text parsed with ","
        /// and ";", with stringSplitSymble4 after each entry. Unlike Strategy_Num, this path does
        /// not itself mark the flag dirty.
        /// </summary>
        void IStatisticStrategy.LoadFromString(string str)
        {
            var arr = str.Split(Const.stringSplitSymble4, StringSplitOptions.RemoveEmptyEntries);
            if (arr == null || arr.Length == 0)
            {
                return;
            }

            for (int i = 0; i < arr.Length; ++i)
            {
                var eachArr = arr[i].Split(Const.stringSplitSymble3, StringSplitOptions.RemoveEmptyEntries);
                if (eachArr == null || eachArr.Length != 2)
                {
                    continue;
                }
                StatisticType type = (StatisticType)int.Parse(eachArr[0]);
                if (record.ContainsKey(type))
                {
                    continue;
                }
                IRecordWithIndex newRecord = mFactory(mDirty, SerializeTool.ParseToDict_i_i(eachArr[1], ",", ";"));
                record[type] = newRecord;
                eventDict.RegistEvent(type, newRecord.handleOnStatistic);
            }
        }

        void IStatisticStrategy.ToStringBuffer(StringBuilder buffer)
        {
            foreach (var kv in record)
            {
                buffer.Append((int)kv.Key);
                buffer.Append(Const.stringSplitSymble3);
                buffer.Append(kv.Value.ToString());
                buffer.Append(Const.stringSplitSymble4);
            }
        }

        /// <summary>
        /// Drops the item id, and removes the type's record once its last id is gone; the record
        /// marks the flag dirty when the id is removed.
        /// </summary>
        void IStatisticStrategy.RemoveStatisticType(StatisticType type, int index)
        {
            if (!record.ContainsKey(type))
            {
                return;
            }
            if (record[type].RemoveItemIndex(index))
            {
                if (record[type].Count == 0)
                {
                    record.Remove(type);
                    mDirty.Dirty();
                }

            }

        }
    }

    /// <summary>
    /// Keeps the highest value received; the item id is only passed on in the update report.
    /// </summary>
    class MissionRecord_Max : IRecord
    {
        private DirtyFlag mDirty;
        IStatisticUpateDelegate mOnUpdate;
        public MissionRecord_Max(DirtyFlag dirty, int num,IStatisticUpateDelegate onUpdate)
        {
            mDirty = dirty;
            _curCount = num;
            mOnUpdate = onUpdate;
        }

        int _curCount;
        public int curCount
        {
            get { return _curCount; }

        }

        public override string ToString()
        {
            return _curCount.ToString();
        }

        /// <summary>
        /// Example: with a count of 5, a value of 3 changes nothing, while 8 sets the count to 8,
        /// marks dirty and reports 8.
        /// </summary>
        public void handleOnStatistic(StatisticType type,int itemId, int val)
        {
            if (_curCount < val)
            {
                _curCount = val;
                mDirty.Dirty();
                mOnUpdate.OnStatisticUpdate(type,itemId, _curCount);
            }

        }
    }

    class MissionRecord_Add : IRecord
    {
        private DirtyFlag mDirty;
        IStatisticUpateDelegate mOnUpdate;
        public MissionRecord_Add(DirtyFlag dirty, int num, IStatisticUpateDelegate onUpdate)
        {
            mDirty = dirty;
            _curCount = num;
            mOnUpdate = onUpdate;
        }

        int _curCount;
        public int curCount
        {
            get { return _curCount; }

        }

        public override string ToString()
        {
            return _curCount.ToString();
        }

        /// <summary>
        /// Example: a count of 5 plus a value of 3 gives 8, which is reported. Zero or negative
        /// values are ignored entirely.
        /// </summary>
        public void handleOnStatistic(StatisticType type, int itemId, int val)
        {
            if (val > 0)
            {
                _curCount += val;
                mDirty.Dirty();
                mOnUpdate.OnStatisticUpdate(type, itemId, _curCount);
            }
        }
    }

    /// <summary>
    /// Per-item sums for one type, kept in the dictionary passed in, which also holds loaded
    /// counts.
    /// </summary>
    class MissionRecord_Id_Add : IRecordWithIndex
    {
        private DirtyFlag mDirty;
        private Dictionary<int, int> item_num;
        IStatisticUpateDelegate mOnUpdate;
        public MissionRecord_Id_Add(DirtyFlag dirty,Dictionary<int,int> record, IStatisticUpateDelegate onUpdate)
        {
            mDirty = dirty;
            item_num = record;
            mOnUpdate = onUpdate;

            foreach (var kv in item_num)
            {
                AddItemIndex(kv.Key);
            }
        }

        int IRecordWithIndex.Count { get { return item_num.Count; } }

        /// <summary>
        /// Returns -1 for an untracked id; a tracked id starts at 0.
        /// </summary>
        int IRecordWithIndex.GetCurNum(int index)
        {
            int tempVal = 0;
            if (!item_num.TryGetValue(index, out tempVal))
            {
                return -1;
            }
            return tempVal;
        }

        bool IRecordWithIndex.RemoveItemIndex(int index)
        {
            if (!item_num.ContainsKey(index))
            {
                return false;
            }
            item_num.Remove(index);
            mDirty.Dirty();
            return true;
        }

        /// <summary>
        /// Only tracked ids are updated, and any nonzero value is added, including negative ones.
        /// Example: id 7 holding 2 and a value of -1 gives 1, and 1 is reported.
        /// </summary>
        void IRecordWithIndex.handleOnStatistic(StatisticType type, int itemId, int val)
        {
            if (!item_num.ContainsKey(itemId) || val == 0)
            {
                return;
            }
            item_num[itemId] += val;
            mDirty.Dirty();
            mOnUpdate.OnStatisticUpdate(type, itemId, item_num[itemId]);
        }

        public void AddItemIndex(int index)
        {
            if (item_num.ContainsKey(index))
            {
                return;
            }
            item_num[index] = 0;
            mDirty.Dirty();
        }

        public override string ToString()
        {
            return SerializeTool.DictToString(item_num, ",", ";");
        }
    }

    /// <summary>
    /// A single boolean shared by reference: Dirty sets it, Reset clears it, and nothing counts how
    /// many changes occurred.
    /// </summary>
    class DirtyFlag
    {
        bool _dirty;

        public void Reset()
        {
            _dirty = false;
        }

        public void Dirty()
        {
            _dirty = true;
        }

        public bool dirty
        {
            get { return _dirty; }
        }

    }
}
