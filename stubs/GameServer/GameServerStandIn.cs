// Stand-in for the game server: a TCP listener on 127.0.0.1 answering the game's framed DotaProto requests from what clients sent and the clock.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DotaProto;
using ProtoBuf;

/// <summary>
/// Speaks SocketDriver's frames. Players are known by the Handshake each connection sends first;
/// scores, mission ids, collect counts and contact details are kept in memory. Events run only
/// when set with SetArena / AddCollectEvent, and the clock decides whether each is ranking or
/// awarding.
/// </summary>
public class GameServerStandIn : IDisposable
{
	const int Neighbours = 3;

	class Player
	{
		public string UserID;
		public string AvatarName = string.Empty;
		public int Role;
		public int EndlessScore;
		public int EndlessRole;
		public int RunningTimes;
		public int MissionID;
	}

	class Entry
	{
		public int Score;
		public bool Awarded;
		public string RealName = string.Empty;
		public string PhoneNumber = string.Empty;
		public string QQ = string.Empty;
	}

	readonly TcpListener listener;
	readonly object sync = new object();
	readonly List<TcpClient> clients = new List<TcpClient>();
	readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
	readonly Dictionary<int, Dictionary<string, Entry>> arenaEntries = new Dictionary<int, Dictionary<string, Entry>>();
	readonly Dictionary<int, Dictionary<string, Entry>> collectEntries = new Dictionary<int, Dictionary<string, Entry>>();
	readonly List<CollectRankInfo> collectEvents = new List<CollectRankInfo>();
	ArenaInfo arena;
	int guests;

	/// <summary>
	/// Listens on 127.0.0.1:port (0 picks a free port, see Port) until disposed.
	/// </summary>
	public static GameServerStandIn Start(int port)
	{
		return new GameServerStandIn(port);
	}

	GameServerStandIn(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Thread accept = new Thread(Accept);
		accept.IsBackground = true;
		accept.Start();
	}

	public int Port
	{
		get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
	}

	/// <summary>
	/// The arena event to run, null for none.
	/// </summary>
	public void SetArena(ArenaInfo info)
	{
		lock (sync)
		{
			arena = info;
		}
	}

	public void AddCollectEvent(CollectRankInfo info)
	{
		lock (sync)
		{
			collectEvents.Add(info);
		}
	}

	public void Dispose()
	{
		listener.Stop();
		lock (sync)
		{
			foreach (TcpClient client in clients)
			{
				client.Close();
			}
			clients.Clear();
		}
	}

	void Accept()
	{
		try
		{
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				lock (sync)
				{
					clients.Add(client);
				}
				Thread serve = new Thread(() => Serve(client));
				serve.IsBackground = true;
				serve.Start();
			}
		}
		catch (Exception)
		{
		}
	}

	void Serve(TcpClient client)
	{
		Player player = null;
		try
		{
			NetworkStream stream = client.GetStream();
			OptCode optCode;
			byte[] body;
			while (SocketDriver.ReadFrame(stream, out optCode, out body))
			{
				IExtensible request = SocketDriver.Parse(optCode, body);
				if (request == null)
				{
					continue;
				}
				IExtensible reply;
				lock (sync)
				{
					if (optCode == OptCode.Handshake)
					{
						player = Join((SocialInfo)request);
						continue;
					}
					if (player == null)
					{
						player = Join(null);
					}
					reply = Answer(player, optCode, request);
				}
				if (reply != null)
				{
					byte[] frame = SocketDriver.Frame(optCode, reply);
					stream.Write(frame, 0, frame.Length);
				}
			}
		}
		catch (Exception)
		{
		}
		lock (sync)
		{
			clients.Remove(client);
		}
		client.Close();
	}

	Player Join(SocialInfo info)
	{
		string id = info != null && !string.IsNullOrEmpty(info.UserID) ? info.UserID : "guest" + (++guests);
		Player player;
		if (!players.TryGetValue(id, out player))
		{
			player = new Player();
			player.UserID = id;
			players[id] = player;
		}
		if (info != null)
		{
			player.AvatarName = info.AvatarName ?? string.Empty;
			player.Role = info.Role;
		}
		return player;
	}

	IExtensible Answer(Player player, OptCode optCode, IExtensible request)
	{
		switch (optCode)
		{
			case OptCode.RequestServerTime_C2S:
				DotaProto.ServerTime time = new DotaProto.ServerTime();
				time.ServerTimestamp = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				return time;
			case OptCode.UpdateAndRequestEndlessScore_C2S:
				return UpdateEndless(player, (EndlessScore)request);
			case OptCode.UpdateScoreMissionID_C2S:
				UpdateScoreMissionID mission = (UpdateScoreMissionID)request;
				player.MissionID = Math.Max(player.MissionID, mission.ID);
				mission.ID = player.MissionID;
				return mission;
			case OptCode.UploadSingleScore_C2S:
				player.EndlessScore = Math.Max(player.EndlessScore, ((UploadSingleScore)request).Score);
				return null;
			case OptCode.TestRequest_C2S:
				TestRequest test = (TestRequest)request;
				if (test.Opt == TestOpt.ClearScore)
				{
					player.EndlessScore = 0;
					player.EndlessRole = 0;
				}
				else
				{
					player.MissionID = 0;
				}
				return test;
			case OptCode.QueryActiveArena_C2S:
				ArenaEvent arenaEvent = new ArenaEvent();
				if (arena != null && DateTime.Now <= ToDateTime(arena.AwardEndTime))
				{
					arenaEvent.ActiveArenaEvent = arena;
				}
				return arenaEvent;
			case OptCode.UploadArenaScore_C2S:
				return UploadArena(player, (UploadArenaScore)request);
			case OptCode.QueryArenaLadder_C2S:
				return Ladder(player, FindArena(((CollectRankLadderInfo)request).EventID), arenaEntries);
			case OptCode.UploadArenaContactInfo_C2S:
				return Contact(player, FindArena(((UploadCollectContactInfo)request).EventID), arenaEntries, (UploadCollectContactInfo)request);
			case OptCode.RequestArenaAward_C2S:
				return Award(player, FindArena(((RequestCollectRankAward)request).EventID), arenaEntries, (RequestCollectRankAward)request);
			case OptCode.QueryCollectList_C2S:
				QueryCollectList list = new QueryCollectList();
				foreach (CollectRankInfo info in collectEvents)
				{
					if (IsRanking(info.StartTime, info.RankEndTime))
					{
						list.listActive.Add(info);
					}
					else if (IsAwarding(info.RankEndTime, info.AwardEndTime))
					{
						list.listAwarding.Add(info);
					}
				}
				return list;
			case OptCode.UploadAddCollectCount_C2S:
				return AddCollectCount(player, (UploadAddCollectCount)request);
			case OptCode.QueryCollectRankLadder_C2S:
				return Ladder(player, FindCollect(((CollectRankLadderInfo)request).EventID), collectEntries);
			case OptCode.UploadCollectContactInfo_C2S:
				return Contact(player, FindCollect(((UploadCollectContactInfo)request).EventID), collectEntries, (UploadCollectContactInfo)request);
			case OptCode.RequestCollectRankAward_C2S:
				return Award(player, FindCollect(((RequestCollectRankAward)request).EventID), collectEntries, (RequestCollectRankAward)request);
			case OptCode.TestCollectCount_C2S:
				TestCollectCount count = (TestCollectCount)request;
				if (FindCollect(count.EventID) != null)
				{
					EntryOf(collectEntries, count.EventID, player).Score = count.CollectCount;
				}
				return null;
		}
		return null;
	}

	/// <summary>
	/// A cheating upload keeps the stored best; runs add up either way.
	/// </summary>
	EndlessScore UpdateEndless(Player player, EndlessScore request)
	{
		EndlessScore reply = new EndlessScore();
		reply.RankBefore = RankOf(EndlessLadder(), player.UserID);
		if (!request.IsCheating && request.Score > player.EndlessScore)
		{
			player.EndlessScore = request.Score;
			player.EndlessRole = request.Role;
		}
		player.RunningTimes += request.RunningTimes;
		List<KeyValuePair<string, int>> ladder = EndlessLadder();
		reply.Score = player.EndlessScore;
		reply.Role = player.EndlessRole;
		reply.RunningTimes = player.RunningTimes;
		reply.RankAfter = RankOf(ladder, player.UserID);
		Around(ladder, reply.RankAfter, reply.UpperRankPlayers, reply.LowerRankPlayers, true);
		return reply;
	}

	List<KeyValuePair<string, int>> EndlessLadder()
	{
		return Sorted(players.Values.Select(p => new KeyValuePair<string, int>(p.UserID, p.EndlessScore)).ToList());
	}

	UploadArenaScore UploadArena(Player player, UploadArenaScore request)
	{
		ArenaInfo info = FindArena(request.EventID);
		request.result = Respond_S2C.Failed;
		if (info == null || !IsRanking(info.StartTime, info.RankEndTime))
		{
			return request;
		}
		Entry entry = EntryOf(arenaEntries, info.EventID, player);
		entry.Score = Math.Max(entry.Score, request.ArenaScore);
		List<KeyValuePair<string, int>> ladder = Sorted(arenaEntries[info.EventID]);
		request.result = Respond_S2C.Succeeded;
		request.newRank = RankOf(ladder, player.UserID);
		request.SelfRanking = Row(ladder, request.newRank - 1);
		Around(ladder, request.newRank, request.UpperRankPlayers, request.LowerRankPlayers);
		return request;
	}

	UploadAddCollectCount AddCollectCount(Player player, UploadAddCollectCount request)
	{
		CollectRankInfo info = FindCollect(request.EventID);
		request.result = Respond_S2C.Failed;
		if (info == null || !IsRanking(info.StartTime, info.RankEndTime) || request.AddCount <= 0)
		{
			return request;
		}
		EntryOf(collectEntries, info.EventID, player).Score += request.AddCount;
		request.result = Respond_S2C.Succeeded;
		request.newRank = RankOf(Sorted(collectEntries[info.EventID]), player.UserID);
		return request;
	}

	/// <summary>
	/// The leading RankDisplayCount rows, the rows around the player and the player's own row and
	/// contact details.
	/// </summary>
	CollectRankLadderInfo Ladder(Player player, IExtensible info, Dictionary<int, Dictionary<string, Entry>> entries)
	{
		CollectRankLadderInfo reply = new CollectRankLadderInfo();
		reply.result = Respond_S2C.Failed;
		if (info == null)
		{
			return reply;
		}
		reply.EventID = EventID(info);
		Dictionary<string, Entry> all;
		entries.TryGetValue(reply.EventID, out all);
		List<KeyValuePair<string, int>> ladder = Sorted(all ?? new Dictionary<string, Entry>());
		int rank = RankOf(ladder, player.UserID);
		reply.result = Respond_S2C.Succeeded;
		reply.Me = rank > 0 ? Row(ladder, rank - 1) : NewRow(player, 0, 0);
		for (int i = 0; i < ladder.Count && i < DisplayCount(info); i++)
		{
			reply.LeadingRanks.Add(Row(ladder, i));
		}
		if (rank > 0)
		{
			for (int i = Math.Max(0, rank - 1 - Neighbours); i < ladder.Count && i <= rank - 1 + Neighbours; i++)
			{
				reply.LowerRanks.Add(Row(ladder, i));
			}
		}
		Entry entry = null;
		if (all != null)
		{
			all.TryGetValue(player.UserID, out entry);
		}
		entry = entry ?? new Entry();
		reply.AwardInfo = new CollectAwardInfo();
		reply.AwardInfo.Awarded = entry.Awarded;
		reply.AwardInfo.RealName = entry.RealName;
		reply.AwardInfo.PhoneNumber = entry.PhoneNumber;
		reply.AwardInfo.QQ = entry.QQ;
		return reply;
	}

	UploadCollectContactInfo Contact(Player player, IExtensible info, Dictionary<int, Dictionary<string, Entry>> entries, UploadCollectContactInfo request)
	{
		request.result = Respond_S2C.Failed;
		if (info == null)
		{
			return request;
		}
		Entry entry = EntryOf(entries, request.EventID, player);
		entry.RealName = request.RealName ?? string.Empty;
		entry.PhoneNumber = request.PhoneNumber ?? string.Empty;
		entry.QQ = request.QQ ?? string.Empty;
		request.result = Respond_S2C.Succeeded;
		return request;
	}

	/// <summary>
	/// Grants the band the player's rank falls in, once, while the event is awarding.
	/// </summary>
	RequestCollectRankAward Award(Player player, IExtensible info, Dictionary<int, Dictionary<string, Entry>> entries, RequestCollectRankAward request)
	{
		request.result = Respond_S2C.Failed;
		Dictionary<string, Entry> all;
		if (info == null || !entries.TryGetValue(request.EventID, out all) || !all.ContainsKey(player.UserID))
		{
			return request;
		}
		ArenaInfo arenaInfo = info as ArenaInfo;
		CollectRankInfo collectInfo = info as CollectRankInfo;
		bool awarding = arenaInfo != null ? IsAwarding(arenaInfo.RankEndTime, arenaInfo.AwardEndTime) : IsAwarding(collectInfo.RankEndTime, collectInfo.AwardEndTime);
		List<RankAward> awards = arenaInfo != null ? arenaInfo.Award : collectInfo.Award;
		int rank = RankOf(Sorted(all), player.UserID);
		RankAward award = awards.OrderBy(a => a.UpRank).FirstOrDefault(a => rank <= a.UpRank);
		if (!awarding || rank <= 0 || award == null)
		{
			return request;
		}
		Entry entry = all[player.UserID];
		if (entry.Awarded)
		{
			request.result = Respond_S2C.AlreadyRewarded;
			return request;
		}
		entry.Awarded = true;
		request.result = Respond_S2C.Succeeded;
		request.RewardJewel = award.Jewel;
		request.RewardCoin = award.Coin;
		return request;
	}

	ArenaInfo FindArena(int eventID)
	{
		return arena != null && arena.EventID == eventID ? arena : null;
	}

	CollectRankInfo FindCollect(int eventID)
	{
		return collectEvents.Find(info => info.EventID == eventID);
	}

	static int EventID(IExtensible info)
	{
		ArenaInfo arenaInfo = info as ArenaInfo;
		return arenaInfo != null ? arenaInfo.EventID : ((CollectRankInfo)info).EventID;
	}

	static int DisplayCount(IExtensible info)
	{
		ArenaInfo arenaInfo = info as ArenaInfo;
		return arenaInfo != null ? arenaInfo.RankDisplayCount : ((CollectRankInfo)info).RankDisplayCount;
	}

	static Entry EntryOf(Dictionary<int, Dictionary<string, Entry>> entries, int eventID, Player player)
	{
		Dictionary<string, Entry> all;
		if (!entries.TryGetValue(eventID, out all))
		{
			all = new Dictionary<string, Entry>();
			entries[eventID] = all;
		}
		Entry entry;
		if (!all.TryGetValue(player.UserID, out entry))
		{
			entry = new Entry();
			all[player.UserID] = entry;
		}
		return entry;
	}

	static List<KeyValuePair<string, int>> Sorted(Dictionary<string, Entry> entries)
	{
		return Sorted(entries.Select(pair => new KeyValuePair<string, int>(pair.Key, pair.Value.Score)).ToList());
	}

	/// <summary>
	/// Players with a score above 0, best first; equal scores by user id.
	/// </summary>
	static List<KeyValuePair<string, int>> Sorted(List<KeyValuePair<string, int>> scores)
	{
		return scores.Where(pair => pair.Value > 0)
			.OrderByDescending(pair => pair.Value)
			.ThenBy(pair => pair.Key, StringComparer.Ordinal)
			.ToList();
	}

	/// <summary>
	/// 1 for the best, 0 when unranked.
	/// </summary>
	static int RankOf(List<KeyValuePair<string, int>> ladder, string userID)
	{
		return ladder.FindIndex(pair => pair.Key == userID) + 1;
	}

	/// <summary>
	/// Up to Neighbours rows above and below rank, each list in rank order. An endless row shows
	/// the role of the best run.
	/// </summary>
	void Around(List<KeyValuePair<string, int>> ladder, int rank, List<LadderRowInfo> upper, List<LadderRowInfo> lower, bool endless = false)
	{
		if (rank <= 0)
		{
			return;
		}
		for (int i = Math.Max(0, rank - 1 - Neighbours); i < rank - 1; i++)
		{
			upper.Add(Row(ladder, i, endless));
		}
		for (int i = rank; i < ladder.Count && i < rank + Neighbours; i++)
		{
			lower.Add(Row(ladder, i, endless));
		}
	}

	LadderRowInfo Row(List<KeyValuePair<string, int>> ladder, int index, bool endless = false)
	{
		Player player = players[ladder[index].Key];
		LadderRowInfo row = NewRow(player, index + 1, ladder[index].Value);
		row.Role = endless ? player.EndlessRole : player.Role;
		return row;
	}

	static LadderRowInfo NewRow(Player player, int rank, int score)
	{
		LadderRowInfo row = new LadderRowInfo();
		row.UserID = player.UserID;
		row.AvatarName = player.AvatarName;
		row.Role = player.Role;
		row.Rank = rank;
		row.Score = score;
		return row;
	}

	static DateTime ToDateTime(TimeConfig config)
	{
		return new DateTime(config.year, config.month, config.day, config.hour, config.min, config.sec);
	}

	static bool IsRanking(TimeConfig start, TimeConfig rankEnd)
	{
		DateTime now = DateTime.Now;
		return now >= ToDateTime(start) && now <= ToDateTime(rankEnd);
	}

	static bool IsAwarding(TimeConfig rankEnd, TimeConfig awardEnd)
	{
		DateTime now = DateTime.Now;
		return now > ToDateTime(rankEnd) && now <= ToDateTime(awardEnd);
	}
}
