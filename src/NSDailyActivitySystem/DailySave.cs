using System;
using System.Collections.Generic;

namespace NSDailyActivitySystem
{
	/// <summary>
	/// Saves a set of numbers in PlayerData; a daily save carries its date and reads back empty on
	/// another day.
	/// </summary>
	static class DailySave
	{
		static string Today { get { return DateTime.Now.ToString("yyyyMMdd"); } }

		public static HashSet<int> LoadSet(string key, bool daily)
		{
			HashSet<int> set = new HashSet<int>();
			string text = PlayerData.GetString(key, string.Empty);
			if (daily)
			{
				if (!text.StartsWith(Today + "|"))
				{
					return set;
				}
				text = text.Substring(Today.Length + 1);
			}
			int[] arr = SerializeTool.ParseToArr<int>(int.Parse, text, ",");
			if (arr != null)
			{
				set.UnionWith(arr);
			}
			return set;
		}

		public static void SaveSet(string key, IEnumerable<int> set, bool daily)
		{
			string text = SerializeTool.CollectionToString(set, ",");
			PlayerData.SetString(key, daily ? Today + "|" + text : text);
		}
	}
}
