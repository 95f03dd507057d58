using System.Collections.Generic;

namespace NSDailyActivitySystem
{
	/// <summary>
	/// The daily tasks of the config with today's progress. A task whose award was taken today is
	/// no longer offered (GetTask gives null).
	/// </summary>
	class ActivityRecordTable
	{
		readonly AwardReceiveRecord awardRecord;
		readonly ProgressStatistics statistics;
		readonly ConfigDailyActivity config;
		readonly Dictionary<int, DailyActivityRecord> records = new Dictionary<int, DailyActivityRecord>();
		bool watching;

		public ActivityRecordTable(AwardReceiveRecord awardRecord, ProgressStatistics statistics, ConfigDailyActivity config)
		{
			this.awardRecord = awardRecord;
			this.statistics = statistics;
			this.config = config;
		}

		public void Init()
		{
			records.Clear();
			foreach (DailyActivity act in config)
			{
				DailyActivityRecord record = new DailyActivityRecord();
				record.index = act.activityOrder;
				record.dailyAct = act;
				records[act.activityOrder] = record;
				if (!watching)
				{
					statistics.Watch(act);
				}
			}
			watching = true;
		}

		public DailyActivityRecord GetTask(int index)
		{
			DailyActivityRecord record;
			if (!records.TryGetValue(index, out record) || awardRecord.HasReceive(index))
			{
				return null;
			}
			record.curProcess = statistics.GetProgress(index);
			return record;
		}

		/// <summary>
		/// Tasks done today whose award is still to take.
		/// </summary>
		public int GetCanReceiveNum()
		{
			int num = 0;
			foreach (int index in records.Keys)
			{
				DailyActivityRecord record = GetTask(index);
				if (record != null && record.IsFinished)
				{
					num++;
				}
			}
			return num;
		}

		public void Purge()
		{
			records.Clear();
		}
	}
}
