/*
 * Internal contracts for mission statistics. Records and indexed records both take statistic
 * updates through handleOnStatistic. A strategy registers and removes statistic types per index
 * and reports their numbers. An update delegate receives the same type, item id and value triple.
 */
using System.Text;

namespace NSMissionStatistic
{
	internal interface IRecord
	{
		int curCount
		{
			get;
		}

		void handleOnStatistic(StatisticType type, int itemId, int val);
	}

	internal interface IRecordWithIndex
	{
		int Count
		{
			get;
		}

		int GetCurNum(int index);

		void AddItemIndex(int index);

		bool RemoveItemIndex(int index);

		void handleOnStatistic(StatisticType type, int itemId, int val);
	}

	/// <summary>
	/// LoadFromString and ToStringBuffer form a text round trip for a strategy's state.
	/// </summary>
	internal interface IStatisticStrategy
	{
		void SetUpStatisticType(StatisticType type, int index);

		void RemoveStatisticType(StatisticType type, int index);

		int GetStatisticNum(StatisticType type, int index);

		void LoadFromString(string str);

		void ToStringBuffer(StringBuilder buffer);
	}

	internal interface IStatisticUpateDelegate
	{
		void OnStatisticUpdate(StatisticType type, int itemId, int val);
	}
}
