using System.Collections;
using System.Collections.Generic;
using DotaProto;

/// <summary>
/// The rivals to catch in an endless run: the rows the server picks from the arena, the global
/// ladder and the friends, plus the player's own best. Request fetches them; ShowNext sends the
/// next rival with a higher score than the run has reached through "Key_ShowNextCatching"
/// (null when none is left).
/// </summary>
public class CatchingList
{
	public const string Key_ShowNextCatching = "Key_ShowNextCatching";

	public enum CatchingSource
	{
		ArenaLadder,
		GlobalLadder,
		FriendLadder,
		SelfRecord,
	}

	public class CatchingInfo
	{
		public CatchingSource source;
		public LadderRowInfo info;
	}

	static CatchingList s_instance;

	public static CatchingList Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new CatchingList();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Lowest score first.
	/// </summary>
	readonly List<CatchingInfo> rivals = new List<CatchingInfo>();

	public void Request()
	{
		SceneControl.Instance.StartCoroutine(Request_Coroutine());
	}

	public IEnumerator Request_Coroutine()
	{
		rivals.Clear();
		SocketDriver.WaitPacket wait = new SocketDriver.WaitPacket();
		yield return SceneControl.Instance.StartCoroutine(SocketDriver.instance.TryConnection_Coroutine());
		if (SocketDriver.instance.IsConnected())
		{
			yield return SceneControl.Instance.StartCoroutine(SocketDriver.instance.RPC_Coroutine(OptCode.RequestCatchingList_C2S, new CatchingListFromServer(), wait, 5));
		}
		CatchingListFromServer data = wait.ResponseProtoData as CatchingListFromServer;
		if (data != null)
		{
			Add(CatchingSource.ArenaLadder, data.FromArena);
			Add(CatchingSource.GlobalLadder, data.FromLadder);
			Add(CatchingSource.FriendLadder, data.FromFriends);
			foreach (LadderRowInfo row in data.FromFriendWeeklyRank)
			{
				Add(CatchingSource.FriendLadder, row);
			}
		}
		LadderRowInfo self = new LadderRowInfo();
		self.UserID = UserInfo.UserID;
		self.AvatarName = UserInfo.AvatarName;
		self.Role = UserInfo.EndlessScoreRole;
		self.Score = UserInfo.EndlessScore;
		Add(CatchingSource.SelfRecord, self);
		rivals.Sort((a, b) => a.info.Score.CompareTo(b.info.Score));
		ShowNext();
	}

	void Add(CatchingSource source, LadderRowInfo row)
	{
		if (row == null || row.Score <= 0)
		{
			return;
		}
		CatchingInfo info = new CatchingInfo();
		info.source = source;
		info.info = row;
		rivals.Add(info);
	}

	public void ShowNext()
	{
		int reached = (int)SceneManager.Instance.RunningScore_BeforeBuff;
		CatchingInfo next = null;
		while (rivals.Count > 0 && next == null)
		{
			if (rivals[0].info.Score > reached)
			{
				next = rivals[0];
			}
			rivals.RemoveAt(0);
		}
		GlobalDispatcher.dispatchEvent(Key_ShowNextCatching, Events.create(next));
	}
}
