// Stand-in for the Umeng analytics SDK (Umeng.GA): every call is recorded in a list, nothing is sent.
using System.Collections.Generic;

namespace Umeng.GA
{
	public enum PaySource { SMS }
	public enum BonusSource { 商城, 每日任务 }

	public static class GA
	{
		/// <summary>One line per call: the call name and its arguments.</summary>
		public static readonly List<string> Recorded = new List<string>();

		public static void Event(string eventId, string label = null) { Record("Event", eventId, label); }
		public static void Buy(string item, int amount, double price) { Record("Buy", item, amount, price); }

		static void Record(params object[] parts) { lock (Recorded) Recorded.Add(string.Join(" ", parts)); }
	}
}
