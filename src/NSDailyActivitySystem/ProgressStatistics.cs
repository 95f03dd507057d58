using System;
using System.Collections.Generic;

namespace NSDailyActivitySystem
{
	/// <summary>
	/// Today's count of each daily task, fed by StatisticTrigger: a trigger of a watched task's type
	/// (and item, when the task names one) adds its value, or 1 when it has none; a value of 0 adds
	/// nothing. Saved with the day; another day reads back zero.
	/// </summary>
	class ProgressStatistics : IStatistic
	{
		const string Key = "Key_DailyActProgress";
		readonly int[] progress;
		readonly List<DailyActivity> watched = new List<DailyActivity>();

		public ProgressStatistics(int limit)
		{
			progress = new int[limit + 1];
		}

		public void Watch(DailyActivity act)
		{
			watched.Add(act);
		}

		public int GetProgress(int index)
		{
			return index >= 0 && index < progress.Length ? progress[index] : 0;
		}

		public void Load()
		{
			Array.Clear(progress, 0, progress.Length);
			string text = PlayerData.GetString(Key, string.Empty);
			string today = DateTime.Now.ToString("yyyyMMdd") + "|";
			if (!text.StartsWith(today))
			{
				return;
			}
			Dictionary<int, int> saved = SerializeTool.ParseToDict_i_i(text.Substring(today.Length), ",", ";");
			foreach (KeyValuePair<int, int> kv in saved)
			{
				if (kv.Key >= 0 && kv.Key < progress.Length)
				{
					progress[kv.Key] = kv.Value;
				}
			}
		}

		public void ClearRecord()
		{
			Array.Clear(progress, 0, progress.Length);
			Save();
		}

		void Save()
		{
			Dictionary<int, int> dict = new Dictionary<int, int>();
			for (int i = 0; i < progress.Length; i++)
			{
				if (progress[i] != 0)
				{
					dict[i] = progress[i];
				}
			}
			PlayerData.SetString(Key, DateTime.Now.ToString("yyyyMMdd") + "|" + SerializeTool.DictToString(dict, ",", ";"));
		}

		void IStatistic.OnTrigger(StatisticType type)
		{
			Add(type, 0, 1);
		}

		void IStatistic.OnTrigger(StatisticType type, int val)
		{
			Add(type, 0, val);
		}

		void IStatistic.OnTrigger(StatisticType type, int itemID, int val)
		{
			Add(type, itemID, val);
		}

		void Add(StatisticType type, int itemID, int val)
		{
			if (val <= 0)
			{
				return;
			}
			bool changed = false;
			foreach (DailyActivity act in watched)
			{
				if (act.type == type && (act.extraParam == 0 || act.extraParam == itemID))
				{
					progress[act.activityOrder] += val;
					changed = true;
				}
			}
			if (changed)
			{
				Save();
			}
		}
	}
}
