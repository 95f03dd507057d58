using System.Collections.Generic;

namespace NSDailyActivitySystem
{
	/// <summary>
	/// The activeness boxes taken; kept across days until the last box is taken.
	/// </summary>
	class ScoreReceiveRecord
	{
		const string Key = "Key_DailyActBoxRecord";
		HashSet<int> received = new HashSet<int>();

		public void Load()
		{
			received = DailySave.LoadSet(Key, false);
		}

		public void Record(int index)
		{
			received.Add(index);
			DailySave.SaveSet(Key, received, false);
		}

		public bool HasReceive(int index)
		{
			return received.Contains(index);
		}

		public void Clear()
		{
			received.Clear();
			DailySave.SaveSet(Key, received, false);
		}
	}
}
