/*
 * Fills the arena's two labels. SetTime writes the span from the start date to the end of ranking
 * as month/day pairs and keeps both end times. OnUpdate, meant to run repeatedly, writes the time
 * left in the current phase from those end times, so SetTime must run first.
 */
using System;
using DotaProto;
using UnityEngine;

namespace NSArena
{
	/// <summary>
	/// The arena's dates and the time left of its ranking or awarding phase, by server time when
	/// known.
	/// </summary>
	[Serializable]
	public class UILeftTime
	{
		[SerializeField]
		UILabel activityTime;

		[SerializeField]
		UILabel leftTime;

		DateTime rankEndTime;
		DateTime awardEndTime;

		public void SetTime(ArenaInfo info)
		{
			DateTime start = Arena.TimeConfigToDateTime(info.StartTime);
			rankEndTime = Arena.TimeConfigToDateTime(info.RankEndTime);
			awardEndTime = Arena.TimeConfigToDateTime(info.AwardEndTime);
			activityTime.text = string.Format(Localization.Get("CollectRank_Span"), start.Month, start.Day, rankEndTime.Month, rankEndTime.Day);
		}

		public void OnUpdate()
		{
			// Uses the local clock when no server time is known.
			DateTime now = ServerTimeSystem.Instance.HasServerTime ? ServerTimeSystem.Instance.ServerTime : DateTime.Now;
			switch (Arena.QueryState())
			{
				case Arena.State.None:
					leftTime.text = Localization.Get("CollectRank_Wait");
					break;
				case Arena.State.Ranking:
					leftTime.text = Left(rankEndTime - now, "CollectRank_Days", "CollectRank_Time");
					break;
				case Arena.State.Awarding:
					leftTime.text = Left(awardEndTime - now, "CollectRank_AwardTip_Day", "CollectRank_AwardTip_Time");
					break;
				default:
					leftTime.text = Localization.Get("CollectRank_Over");
					break;
			}
		}

		static string Left(TimeSpan left, string daysKey, string timeKey)
		{
			// A span of 1 day 3 hours shows the days text with 1; a span of 23:59:59 shows hours,
			// minutes and seconds.
			if (left.Days >= 1)
			{
				return string.Format(Localization.Get(daysKey), left.Days);
			}
			return string.Format(Localization.Get(timeKey), left.Hours, left.Minutes, left.Seconds);
		}
	}
}
