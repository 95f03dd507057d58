/*
 * Keeps the indexes of daily tasks whose award was taken, saved with today's date, so Load on
 * another day returns an empty set.
 */
using System.Collections.Generic;

namespace NSDailyActivitySystem
{
	/// <summary>
	/// The daily tasks whose award was taken today.
	/// </summary>
	class AwardReceiveRecord
	{
		const string Key = "Key_DailyActAwardRecord";
		HashSet<int> received = new HashSet<int>();

		public void Load()
		{
			received = DailySave.LoadSet(Key, true);
		}

		public void Record(int index)
		{
			received.Add(index);
			// Writes the whole set each time; recording an index twice changes nothing.
			DailySave.SaveSet(Key, received, true);
		}

		public bool HasReceive(int index)
		{
			return received.Contains(index);
		}

		public void ClearRecord()
		{
			received.Clear();
			DailySave.SaveSet(Key, received, true);
		}
	}
}
