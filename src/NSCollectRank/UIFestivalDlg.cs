/*
 * Shows a collection-ranking activity dialog. Init reads the activity id from the UINewDlg
 * parameter, shows the loading view and asks CollectRank for the ladder. On success, Refresh fills
 * the header, countdown, award button and ranking rows. Network failures arrive through the
 * CollectRank.onNetworkError event, which Init subscribes to and OnUIDestroy removes. Rows come
 * from merging the leading and lower rank lists in Combin, turning them into UIFestivalItem clones
 * with an optional split row marking a rank gap, and stacking them in the scroll view with the
 * player's row near the top.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DotaProto;
using NSCollectRank;

public class UIFestivalDlg : UIDisplayBase
{

	public void handleOnClose()
	{
		Debug.Log("handleOnClose");
		Destroy(gameObject);
	}

	[SerializeField]
	UIFestivalItem prefab;

	[SerializeField]
	GameObject loading;

	[SerializeField]
	GameObject networkError;

	[SerializeField]
	GameObject content;

	[SerializeField]
	UIScrollView scroll;

	[SerializeField]
	UIFestivalRuleDlg ruleDlg;

	[SerializeField]
	UILabel myRank;

	[SerializeField]
	UILabel myCount;

	[SerializeField]
	UILabel actName;

	[SerializeField]
	UITexture bigTex;

	[SerializeField]
	UITexture smallTex;

	[SerializeField]
	UIFestrivlPlayerInfo playerPrefab;

	[SerializeField]
	UILeftTime leftTime;

	[SerializeField]
	UIAwardButton awardBtn;

	/// <summary>
	/// Rows built by Refresh in display order, split row included; Repos stacks them in this order.
	/// </summary>
	List<UIFestivalItem> itemList;
	/// <summary>
	/// Index in the merged list before which a split row is inserted, or 0 when no split is needed;
	/// set by Combin.
	/// </summary>
	int splitIndex = 0;

	Texture2D bigIcon;
	Texture2D smallIcon;

	/// <summary>
	/// Activity id from the dialog parameter; it stays 0 when Init rejects the parameter, and every
	/// CollectRank lookup here uses it.
	/// </summary>
	int m_ActID = 0;

	protected override void Init()
	{
		// The row prefab stays hidden: CreateItem activates each clone, and Repos reads the
		// prefab's height for row spacing.
		prefab.gameObject.SetActive(false);

		UINewDlg uinDlg = GetComponent<UINewDlg>();
		// Each early return below leaves the views as they were and starts no query.
		if (uinDlg == null)
		{
			Debugger.LogError("get UINdwDlg fail from " + name);
			return;
		}
		if (uinDlg.mParam == null)
		{
			Debugger.LogError("param error when call UIDlgMount.ShowDlg() with UIDlgId.FestivalCollect");
			return;
		}
		m_ActID = uinDlg.mParam.GetInt();
		if (m_ActID <= 0)
		{
			Debugger.LogError("error param : " + m_ActID);
			return;
		}

		content.SetActive(false);
		networkError.SetActive(false);
		loading.SetActive(true);

		// Subscribed before the query starts, so a failure during it switches to the error view.
		CollectRank.onNetworkError += cb_NetworkError;
		StartCoroutine(CollectRank.instance.QueryCollectLadder_Coroutine(m_ActID,
		(Respond_S2C res)=>
		{
			// Only success is handled here; failures reach the dialog through cb_NetworkError.
			if (res == Respond_S2C.Succeeded)
			{
				content.SetActive(true);
				networkError.SetActive(false);
				loading.SetActive(false);
				// Icons are fetched before Refresh because Refresh and TranslateParam read these
				// fields.
				bigIcon = CollectRank.instance.GetBigIcon(m_ActID);
				smallIcon = CollectRank.instance.GetSmallIcon(m_ActID);
				Refresh();
			}
		}
		));
	}

	protected override void OnUIDestroy()
	{
		// Detaches from the event reached through the CollectRank type so it no longer calls into
		// this destroyed dialog.
		CollectRank.onNetworkError -= cb_NetworkError;
	}

	public void hanleOnRule()
	{
		UIFestivalRuleDlg ruleDlgInstance = CommonFunctions.CreateGO(ruleDlg);
		CommonFunctions.ResetTransform(ruleDlgInstance.transform, transform);
		ruleDlgInstance.ShowRule(m_ActID);
	}

	public void handleOnGet()
	{
		CollectRankInfo info = CollectRank.instance.GetCollectInfo(m_ActID);
		CollectRankLadderInfo ladderInfo = CollectRank.instance.GetLadderInfo(m_ActID);
		// Players with no ladder entry, or with a rank below 1, cannot claim, so nothing happens.
		if (ladderInfo.Me == null || ladderInfo.Me.Rank <= 0)
			return;
		int myRank = ladderInfo.Me.Rank;
		// Ranks up to RealAwardUpRank win a real award and get the contact form instead of a claim
		// request. For example, with RealAwardUpRank 3, rank 2 opens the form and rank 5 sends the
		// request.
		if (myRank <= info.RealAwardUpRank)
		{
			UIFestrivlPlayerInfo info1 = CommonFunctions.CreateGO<UIFestrivlPlayerInfo>(playerPrefab);
			CommonFunctions.ResetTransform(info1.transform, transform);
			info1.ShowPlayerInfo(UIFestrivlPlayerInfo.Type.Festival, m_ActID);
			info1.gameObject.SetActive(true);
		}
		else
		{
			awardBtn.SetState(2);   //领取中
			// While the request runs, state 2 shows the claimed marker; OnRequestAwardResult puts
			// the button back to 1 if the claim fails.
			StartCoroutine(CollectRank.instance.RequestCollectAward_Coroutine(info.EventID, OnRequestAwardResult));
		}
	}

	void OnRequestAwardResult(RequestCollectRankAward data)
	{
		// On success the reward is credited locally and listed, and the button keeps state 2 from
		// handleOnGet.
		if (data.result == Respond_S2C.Succeeded)
		{
			int jewel = data.RewardJewel;
			int coin = data.RewardCoin;
			
			var lst = new List<BaseItem>();

			// Only positive amounts are credited and listed, so a reward of 0 jewels and 200 coins
			// shows one item.
			if (jewel > 0)
			{
				JewelMgr.Instance.AddJewel(jewel);
				lst.Add(BaseItem.Create(ItemType.Prop, SysConfig.Instance.IdMap_JewelItem, jewel));
			}
			if (coin > 0)
			{
				GoldMgr.Instance.AddCoins(coin);
				lst.Add(BaseItem.Create(ItemType.Prop, SysConfig.Instance.IdMap_CoinItem, coin));
			}

			AwardInfo.ShowAwardList(lst);
		}
		else
		{
			awardBtn.SetState(1);
		}
	}

	void cb_NetworkError()
	{
		content.SetActive(false);
		networkError.SetActive(true);
		loading.SetActive(false);
	}

	void Refresh()
	{
		bigTex.mainTexture = bigIcon;
		smallTex.mainTexture = smallIcon;

		CollectRankInfo info = CollectRank.instance.GetCollectInfo(m_ActID);
		// Without collect info nothing below is filled, so the rows and labels stay empty.
		if (info == null)
		{
			Debugger.LogError("error act id : " + m_ActID);
			return;
		}
		actName.text = info.Headline;
		leftTime.SetTime(info);

		CollectRankLadderInfo data = CollectRank.instance.GetLadderInfo(m_ActID);
		if (data == null)
		{
			Debugger.LogError("error id : " + m_ActID);
			return;
		}

		// A player with no ladder entry (Data.Me null) is treated as unranked, as in handleOnGet.
		int rank = data.Me != null ? data.Me.Rank : 0;
		RefreshAwardBtnState(rank, info, data.AwardInfo);

		// Ranks outside 1..RankDisplayCount show the no-award text. For example, with
		// RankDisplayCount 100, rank 0 or 150 shows it, while rank 42 shows the formatted rank.
		if (rank < 1 || rank > info.RankDisplayCount)
			myRank.text = string.Format(Localization.Get("CollectRank_NoAward"));
		else
			myRank.text = string.Format(Localization.Get("CollectRank_MyRank"), rank);
		myCount.text = data.Me != null ? data.Me.Score.ToString() : "0";

		itemList = new List<UIFestivalItem>();
		List<LadderRowInfo> list;
		// Combin merges the two lists and returns where a split row goes; CreateItemsByList then
		// returns the player's index in the merged list.
		splitIndex = Combin(data.LeadingRanks, data.LowerRanks, out list);
		int myPos = CreateItemsByList(list, itemList, splitIndex);

		Repos(myPos);
	}

	void RefreshAwardBtnState(int rank, CollectRankInfo info, CollectAwardInfo awardInfo)
	{
		// States map to UIAwardButton: 0 hides both buttons, 1 shows the claim button and 2 shows
		// the claimed marker. Outside the Awarding phase the state stays 0.
		int state = 0;
		CollectRank.State infoState = CollectRank.QueryState(info);
		if (infoState == CollectRank.State.Awarding)
		{
			state = 1;		//可以领 可能不是真的能领
			if (rank < 1)
			{
				state = 0;
			}
			else if (rank > info.RealAwardUpRank)		//到了可以领取奖励的条件
			{
				// The last Award entry's UpRank is taken as the lowest rank that still earns
				// anything, and ranks up to RealAwardUpRank keep state 1 whatever Awarded says.
				// For example, with RealAwardUpRank 3 and a last UpRank of 100, rank 50 gets 1 (or
				// 2 once Awarded) and rank 150 gets 0.
				RankAward rankAward = info.Award[info.Award.Count - 1];
				if (rank <= rankAward.UpRank)
				{
					if (awardInfo != null && awardInfo.Awarded)
						state = 2;
				}
				else
				{
					state = 0;
				}
			}
		}

		Debug.Log("--------");
		awardBtn.SetState(state);
	}

	void Repos(int myPos)
	{
		int height = prefab.height;

		Vector4 clip = scroll.panel.finalClipRegion;
		// Starts at the centre of a row whose top meets the clip region's top edge. For example, a
		// clip centred at 0 with height 400 and rows 80 high gives y 160, then 80, then 0.
		int y = (int)(clip.y + clip.w / 2 - height / 2);

		for (int i = 0; i < itemList.Count; i++)
		{
			itemList[i].transform.localPosition = y * Vector3.up;
			y -= height;
		}

		// Scrolls so the player's row sits about three rows below the top. For example, myPos 10
		// moves 7 rows, and a myPos under 3 moves none.
		float row = Mathf.Clamp(myPos - 3, 0, itemList.Count - 1);
		Vector3 moveCount = new Vector3(0, row * prefab.height, 0);
		scroll.MoveRelative(moveCount);
	}

	/// <summary>
	/// Merges leading and lower ranks into comb, sorted by rank, and returns the index before which
	/// a split row belongs, or 0. List.Sort sorts both inputs in place. If either list is null or
	/// empty, the other is returned as it is, unsorted.
	/// </summary>
	int Combin(List<LadderRowInfo> l, List<LadderRowInfo> r, out List<LadderRowInfo> comb)
	{
		if (l == null || l.Count == 0)
		{
			comb = r;
			return 0;
		}
		if (r == null || r.Count == 0)
		{
			comb = l;
			return 0;
		}

		l.Sort((LadderRowInfo left, LadderRowInfo right) => { return left.Rank.CompareTo(right.Rank); });
		r.Sort((LadderRowInfo left, LadderRowInfo right) => { return left.Rank.CompareTo(right.Rank); });
		comb = new List<LadderRowInfo>(l);

		if (l[l.Count - 1].Rank < r[0].Rank)
		{
			comb.AddRange(r);
			// A split index is returned only when the ranks don't meet: leading 1–10 with lower
			// 45–55 gives 10, while lower ranks starting at 11 give 0.
			return l[l.Count - 1].Rank + 1 != r[0].Rank ? l.Count : 0;
		}
		else
		{
			int preMaxRank = l[l.Count - 1].Rank;
			// Lower rows already covered are dropped: leading 1–10 with lower 8–12 keeps 11 and
			// 12. If every lower rank is at most 10, comb is just the sorted leading list.
			int index = r.FindIndex((LadderRowInfo info)=> { return info.Rank > preMaxRank; });
			if (index == -1) return 0;

			comb.AddRange(r.GetRange(index, r.Count - index));
			return 0;
		}
	}

	int CreateItemsByList(List<LadderRowInfo> list, List<UIFestivalItem> itemList, int splitIndex)
	{
		if (list == null || list.Count == 0)
			return 0;

		// The shading parity starts from the rows already in itemList and flips after each ranked
		// row; the split row doesn't flip it.
		bool uneven = itemList.Count % 2 == 1;
		int myPos = 0;
		for (int i = 0; i < list.Count; i++)
		{
			// The split row goes before list[splitIndex]: with splitIndex 10 it becomes item 10,
			// and list[10] becomes item 11.
			if (splitIndex > 0 && i == splitIndex)
			{
				itemList.Add(CreateItem(TranslateParam(null, uneven)));
			}

			itemList.Add(CreateItem(TranslateParam(list[i], uneven)));

			// myPos holds the player's index in list and stays 0 when the player isn't in it.
			if (list[i].UserID == UserInfo.UserID)
			{
				myPos = i;
			}
			uneven = !uneven;
		}
		return myPos;
	}

	UIFestivalItem.Param TranslateParam(LadderRowInfo info, bool uneven)
	{
		UIFestivalItem.Param param = new UIFestivalItem.Param();
		if (info == null)
		{
			// A split row carries only isSplit; UIFestivalItem shows dots and no icon for it.
			param.isSplit = true;
		}
		else
		{
			param.isSplit = false;
			param.userID = info.UserID;
			param.uneven = uneven;
			param.rank = info.Rank;
			param.name = info.AvatarName;
			param.count = info.Score;
			param.icon = smallIcon;
		}
		return param;
	}

	UIFestivalItem CreateItem(UIFestivalItem.Param param)
	{
		UIFestivalItem item = CommonFunctions.CreateGO(prefab);
		// Rows are parented to the scroll view, so MoveRelative in Repos moves them.
		CommonFunctions.ResetTransform(item.transform, scroll.transform);
		item.SetParam(param);
		item.gameObject.SetActive(true);
		return item;
	}

	void Update()
	{
		// Ticks the countdown every frame; until Refresh calls SetTime, its dates are
		// DateTime.MinValue.
		leftTime.OnUpdate();
	}
}

namespace NSCollectRank
{
	[System.Serializable]
	public class UILeftTime
	{
		[SerializeField]
		UILabel activityTime;

		[SerializeField]
		UILabel leftTiem;
		
		CollectRankInfo mInfo;
		DateTime StartTime = DateTime.MinValue;
		DateTime RankEndTime = DateTime.MinValue;
		DateTime AwardEndTime = DateTime.MinValue; //领奖结束时间
		public void SetTime(CollectRankInfo info)
		{
			mInfo = info;
			// A null info clears mInfo but leaves the stored dates and the span label unchanged.
			if (mInfo == null)
				return;
			StartTime = CollectRank.TimeConfigToDateTime(info.StartTime);
			RankEndTime = CollectRank.TimeConfigToDateTime(info.RankEndTime);
			AwardEndTime = CollectRank.TimeConfigToDateTime(info.AwardEndTime);
			// The span shows only the month and day of the start and of the ranking end.
			activityTime.text = string.Format(Localization.Get("CollectRank_Span"), StartTime.Month, StartTime.Day, RankEndTime.Month, RankEndTime.Day);
		}

		public void OnUpdate()
		{
			CollectRank.State state = CollectRank.QueryState(mInfo);
			// Falls back to the device clock while the server time is not yet known.
			DateTime serverTime = DateTime.Now;
			if (ServerTimeSystem.Instance.HasServerTime)
			{
				serverTime = ServerTimeSystem.Instance.ServerTime;
			}

			switch (state)
			{
				case CollectRank.State.NotStarted:
					leftTiem.text = Localization.Get("CollectRank_Wait");
					break;

				case CollectRank.State.Active:
					{
						TimeSpan lastTime = RankEndTime - serverTime;
						// At least one whole day left shows days only. For example, 1 day 5 hours
						// shows 1, while 23:10:00 shows hours, minutes and seconds.
						if (lastTime.Days >= 1)
							leftTiem.text = string.Format(Localization.Get("CollectRank_Days"), lastTime.Days);
						else
							leftTiem.text = string.Format(Localization.Get("CollectRank_Time"), lastTime.Hours, lastTime.Minutes, lastTime.Seconds);
					}
					break;

				case CollectRank.State.Awarding:
					{
						TimeSpan lastTime = AwardEndTime - serverTime;
						if (lastTime.Days >= 1)
							leftTiem.text = string.Format(Localization.Get("CollectRank_AwardTip_Day"), lastTime.Days);
						else
							leftTiem.text = string.Format(Localization.Get("CollectRank_AwardTip_Time"), lastTime.Hours, lastTime.Minutes, lastTime.Seconds);
					}
					break;
				
				case CollectRank.State.AlreadyEnded:
					leftTiem.text = Localization.Get("CollectRank_Over");
					break;
			}
		}

	}

	[System.Serializable]
	public class UIAwardButton
	{
		[SerializeField]
		GameObject btnGet;

		[SerializeField]
		GameObject btnHasGot;

		/// <summary>
		/// Starts at -1 so the first SetState always applies; later calls with the same state do
		/// nothing.
		/// </summary>
		int lastState = -1;

		public void SetState(int state)
		{
			if (state != lastState)
			{
				lastState = state;
				// Any state other than 1 or 2 hides both objects.
				btnGet.SetActive(lastState == 1);
				btnHasGot.SetActive(lastState == 2);
			}
		}

	}
}
