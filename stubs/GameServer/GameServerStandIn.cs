// Stand-in for the game server: a TCP listener on 127.0.0.1 answering the game's framed DotaProto requests from what clients sent and the clock.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using DotaProto;
using ProtoBuf;

/// <summary>
/// Speaks SocketDriver's frames. Players are known by the Handshake each connection sends first;
/// scores, mission ids, collect counts, contact details, friends and invitations are kept in
/// memory. Events run only when set with SetArena / AddCollectEvent, or declared in the events
/// file (EventsEnvName) read at the start, and the clock decides whether each is ranking or
/// awarding.
/// </summary>
public class GameServerStandIn : IDisposable
{
	const int Neighbours = 3;

	/// <summary>
	/// The friend award rule of the client's table (friendAwardList in SysConfig): the score mission
	/// ids that pay a tier, in order, then one more tier paid once per RunsPerFriendAward runs of
	/// the friend.
	/// </summary>
	public int[] FriendAwardLevels = { 5, 10 };
	public int RunsPerFriendAward = 15;
	public int FriendLimit = 50;

	class Player
	{
		public string UserID;
		public string AvatarName = string.Empty;
		public int Role;
		public int EndlessScore;
		public int EndlessRole;
		public int RunningTimes;
		public int MissionID;
		public string SocialID = string.Empty;
		public bool AcceptReco = true;
		public readonly Dictionary<string, FriendLink> Friends = new Dictionary<string, FriendLink>();
		public readonly List<string> Invitations = new List<string>();
		/// <summary>
		/// Best endless score of each day, and the days whose ladder award was claimed.
		/// </summary>
		public readonly Dictionary<DateTime, int> DayScores = new Dictionary<DateTime, int>();
		public readonly HashSet<DateTime> DayAwarded = new HashSet<DateTime>();
	}

	/// <summary>
	/// A friend's progress when the friendship began and when its award was last paid.
	/// </summary>
	class FriendLink
	{
		public int InitMissionID;
		public int InitRunningTimes;
		public int LastAwardMissionID;
		public int LastAwardRunningTimes;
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
	readonly List<RankAward> yesterdayAwards = new List<RankAward>();
	ArenaInfo arena;
	bool disposed;
	int guests;

	/// <summary>
	/// Listens on 127.0.0.1:port (0 picks a free port, see Port) until disposed.
	/// </summary>
	public static GameServerStandIn Start(int port)
	{
		GameServerStandIn server = new GameServerStandIn(port);
		string events = Environment.GetEnvironmentVariable(EventsEnvName);
		if (!string.IsNullOrEmpty(events))
		{
			server.Declare(System.IO.File.ReadAllText(events));
		}
		return server;
	}

	/// <summary>
	/// The environment setting naming the events file: JSON with "Arena" (an ArenaInfo) and
	/// "CollectEvents" (a list of CollectRankInfo), each written with the message's field names.
	/// </summary>
	public const string EventsEnvName = "GAME_SERVER_EVENTS";

	class DeclaredEvents
	{
		public ArenaInfo Arena { get; set; }
		public List<CollectRankInfo> CollectEvents { get; set; }
	}

	/// <summary>
	/// Runs the arena and the collect events of an events file's text.
	/// </summary>
	void Declare(string json)
	{
		JsonSerializerOptions options = new JsonSerializerOptions();
		options.PreferredObjectCreationHandling = JsonObjectCreationHandling.Populate;
		DeclaredEvents events = JsonSerializer.Deserialize<DeclaredEvents>(json, options);
		SetArena(events.Arena);
		foreach (CollectRankInfo info in events.CollectEvents ?? new List<CollectRankInfo>())
		{
			AddCollectEvent(info);
		}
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

	/// <summary>
	/// The award bands of yesterday's endless ladder, none by default.
	/// </summary>
	public void SetYesterdayAwards(IEnumerable<RankAward> awards)
	{
		lock (sync)
		{
			yesterdayAwards.Clear();
			yesterdayAwards.AddRange(awards);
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
			disposed = true;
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
					if (disposed)
					{
						client.Close();
						return;
					}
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
			player.SocialID = info.SocialID ?? string.Empty;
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
				RecordDay(player, ((UploadSingleScore)request).Score);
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
			case OptCode.ChangeAvatarName_C2S:
				ChangeAvatarName change = (ChangeAvatarName)request;
				bool held = string.IsNullOrEmpty(change.AvatarName) || players.Values.Any(p => p != player && p.AvatarName == change.AvatarName);
				if (!held)
				{
					player.AvatarName = change.AvatarName;
				}
				change.result = held ? Respond_S2C.Failed : Respond_S2C.Succeeded;
				return change;
			case OptCode.QuerySocialInfo_C2S:
				QuerySocialInfo query = (QuerySocialInfo)request;
				Player found = string.IsNullOrEmpty(query.targetSocialID) ? null
					: players.Values.FirstOrDefault(p => p.SocialID == query.targetSocialID || p.UserID == query.targetSocialID);
				query.result = found != null ? Respond_S2C.Succeeded : Respond_S2C.UserInexistent;
				query.socialInfo = found != null ? Social(found) : null;
				return query;
			case OptCode.InviteFriendRequest_C2S:
				InviteFriendRequest invite = (InviteFriendRequest)request;
				invite.result = Invite(player, invite.targetUserID);
				return invite;
			case OptCode.RespondFriendInvitation_C2S:
				return RespondInvitation(player, (RespondFriendInvitation)request);
			case OptCode.RemoveFriend_C2S:
				RemoveFriend remove = (RemoveFriend)request;
				Player other;
				remove.result = Respond_S2C.Failed;
				if (player.Friends.Remove(remove.targetUserID) && players.TryGetValue(remove.targetUserID, out other))
				{
					other.Friends.Remove(player.UserID);
					remove.result = Respond_S2C.Succeeded;
				}
				return remove;
			case OptCode.RequestFriendList_C2S:
				return FriendList(player);
			case OptCode.FetchFriendAward_C2S:
				return FriendAward(player, (FetchFriendAward)request);
			case OptCode.RequestRecoFriends_C2S:
				return Reco(player, (RequestRecoFriends)request);
			case OptCode.AcceptRecoFriends_C2S:
				AcceptRecoFriends accept = (AcceptRecoFriends)request;
				player.AcceptReco = accept.accept;
				accept.result = Respond_S2C.Succeeded;
				return accept;
			case OptCode.RequestCatchingList_C2S:
				return Catching(player);
			case OptCode.RequestYesterdayRankAward_C2S:
				return YesterdayAward(player, (YesterdayRankAwardRequest)request);
		}
		return null;
	}

	static SocialInfo Social(Player player)
	{
		SocialInfo info = new SocialInfo();
		info.UserID = player.UserID;
		info.SocialID = player.SocialID;
		info.AvatarName = player.AvatarName;
		info.Role = player.Role;
		return info;
	}

	Respond_S2C Invite(Player player, string targetUserID)
	{
		Player target;
		if (targetUserID == player.UserID)
		{
			return Respond_S2C.CannotInviteSelf;
		}
		if (string.IsNullOrEmpty(targetUserID) || !players.TryGetValue(targetUserID, out target))
		{
			return Respond_S2C.UserInexistent;
		}
		if (player.Friends.ContainsKey(targetUserID))
		{
			return Respond_S2C.AlreadyFriend;
		}
		if (player.Friends.Count >= FriendLimit)
		{
			return Respond_S2C.MyFriendCountLimit;
		}
		if (!target.Invitations.Contains(player.UserID))
		{
			target.Invitations.Add(player.UserID);
		}
		return Respond_S2C.Succeeded;
	}

	/// <summary>
	/// An accepted invitation makes both players friends, each starting from the other's progress
	/// of now.
	/// </summary>
	RespondFriendInvitation RespondInvitation(Player player, RespondFriendInvitation request)
	{
		Player inviter;
		request.result = Respond_S2C.Failed;
		if (!player.Invitations.Remove(request.targetUserID) || !players.TryGetValue(request.targetUserID, out inviter))
		{
			return request;
		}
		if (request.agree)
		{
			if (player.Friends.ContainsKey(inviter.UserID))
			{
				request.result = Respond_S2C.AlreadyFriend;
				return request;
			}
			if (player.Friends.Count >= FriendLimit)
			{
				request.result = Respond_S2C.MyFriendCountLimit;
				return request;
			}
			player.Friends[inviter.UserID] = NewLink(inviter);
			inviter.Friends[player.UserID] = NewLink(player);
			inviter.Invitations.Remove(player.UserID);
			request.newFriendInfo = Friend(inviter, player.Friends[inviter.UserID]);
		}
		request.result = Respond_S2C.Succeeded;
		return request;
	}

	static FriendLink NewLink(Player friend)
	{
		FriendLink link = new FriendLink();
		link.InitMissionID = link.LastAwardMissionID = friend.MissionID;
		link.InitRunningTimes = link.LastAwardRunningTimes = friend.RunningTimes;
		return link;
	}

	static FriendInfo Friend(Player friend, FriendLink link)
	{
		FriendInfo info = new FriendInfo();
		info.BasicInfo = Social(friend);
		info.Score = friend.EndlessScore;
		info.CurrentMissionID = friend.MissionID;
		info.CurrentRunningTimes = friend.RunningTimes;
		info.InitMissionID = link.InitMissionID;
		info.InitRunningTimes = link.InitRunningTimes;
		info.LastAwardMissionID = link.LastAwardMissionID;
		info.LastAwardRunningTimes = link.LastAwardRunningTimes;
		return info;
	}

	/// <summary>
	/// The player and the friends, best endless score first; pending invitations in arrival order.
	/// </summary>
	RequestFriendList FriendList(Player player)
	{
		RequestFriendList reply = new RequestFriendList();
		List<FriendInfo> rows = new List<FriendInfo>();
		rows.Add(Friend(player, NewLink(player)));
		foreach (KeyValuePair<string, FriendLink> pair in player.Friends)
		{
			rows.Add(Friend(players[pair.Key], pair.Value));
		}
		reply.friendList.AddRange(rows.OrderByDescending(f => f.Score).ThenBy(f => f.BasicInfo.UserID, StringComparer.Ordinal));
		foreach (string id in player.Invitations)
		{
			reply.invitationList.Add(Social(players[id]));
		}
		return reply;
	}

	/// <summary>
	/// Pays the first mission tier the friend reached since the last award; past the mission tiers,
	/// one run tier for every RunsPerFriendAward runs.
	/// </summary>
	FetchFriendAward FriendAward(Player player, FetchFriendAward request)
	{
		FriendLink link;
		request.result = Respond_S2C.Failed;
		if (!player.Friends.TryGetValue(request.targetUserID, out link))
		{
			return request;
		}
		Player friend = players[request.targetUserID];
		for (int i = 0; i < FriendAwardLevels.Length; i++)
		{
			if (link.LastAwardMissionID < FriendAwardLevels[i])
			{
				if (friend.MissionID >= FriendAwardLevels[i])
				{
					link.LastAwardMissionID = FriendAwardLevels[i];
					Paid(request, i + 1, 1, friend, link);
				}
				return request;
			}
		}
		int count = (friend.RunningTimes - link.LastAwardRunningTimes) / RunsPerFriendAward;
		if (count > 0)
		{
			link.LastAwardRunningTimes += count * RunsPerFriendAward;
			Paid(request, FriendAwardLevels.Length + 1, count, friend, link);
		}
		return request;
	}

	static void Paid(FetchFriendAward request, int ladder, int count, Player friend, FriendLink link)
	{
		request.result = Respond_S2C.Succeeded;
		request.AwardLadder = ladder;
		request.AwardCount = count;
		request.friendInfo = Friend(friend, link);
	}

	/// <summary>
	/// Players who are not yet friends and take recommendations, best endless score first; none
	/// once the player has TargetFriendsLimit friends.
	/// </summary>
	RequestRecoFriends Reco(Player player, RequestRecoFriends request)
	{
		if (player.Friends.Count >= request.TargetFriendsLimit)
		{
			return request;
		}
		List<KeyValuePair<string, int>> ladder = EndlessLadder();
		IEnumerable<Player> others = players.Values
			.Where(p => p != player && p.AcceptReco && !player.Friends.ContainsKey(p.UserID))
			.OrderByDescending(p => p.EndlessScore).ThenBy(p => p.UserID, StringComparer.Ordinal)
			.Take(Math.Max(0, request.RequestCount));
		foreach (Player other in others)
		{
			LadderRowInfo row = NewRow(other, RankOf(ladder, other.UserID), other.EndlessScore);
			row.Role = other.EndlessRole;
			request.RecoList.Add(row);
		}
		return request;
	}

	/// <summary>
	/// The rivals just above the player: on the running arena, on the endless ladder and among
	/// the friends.
	/// </summary>
	CatchingListFromServer Catching(Player player)
	{
		CatchingListFromServer reply = new CatchingListFromServer();
		List<KeyValuePair<string, int>> ladder = EndlessLadder();
		int rank = RankOf(ladder, player.UserID);
		int above = rank > 0 ? rank - 2 : ladder.Count - 1;
		if (above >= 0)
		{
			reply.FromLadder = Row(ladder, above, true);
		}
		Dictionary<string, Entry> entries;
		if (arena != null && IsRanking(arena.StartTime, arena.RankEndTime) && arenaEntries.TryGetValue(arena.EventID, out entries))
		{
			List<KeyValuePair<string, int>> arenaLadder = Sorted(entries);
			int arenaRank = RankOf(arenaLadder, player.UserID);
			int arenaAbove = arenaRank > 0 ? arenaRank - 2 : arenaLadder.Count - 1;
			if (arenaAbove >= 0)
			{
				reply.FromArena = Row(arenaLadder, arenaAbove);
			}
		}
		Player friend = player.Friends.Keys.Select(id => players[id])
			.Where(p => p.EndlessScore > player.EndlessScore)
			.OrderBy(p => p.EndlessScore).FirstOrDefault();
		if (friend != null)
		{
			reply.FromFriends = NewRow(friend, RankOf(ladder, friend.UserID), friend.EndlessScore);
			reply.FromFriends.Role = friend.EndlessRole;
		}
		return reply;
	}

	static void RecordDay(Player player, int score)
	{
		DateTime today = DateTime.Today;
		int best;
		player.DayScores.TryGetValue(today, out best);
		player.DayScores[today] = Math.Max(best, score);
	}

	/// <summary>
	/// Pays, once, the band of the player's rank among yesterday's best runs.
	/// </summary>
	YesterdayRankAwardRequest YesterdayAward(Player player, YesterdayRankAwardRequest request)
	{
		DateTime yesterday = DateTime.Today.AddDays(-1);
		request.RewardResult = Respond_S2C.Failed;
		List<KeyValuePair<string, int>> ladder = Sorted(players.Values
			.Where(p => p.DayScores.ContainsKey(yesterday))
			.Select(p => new KeyValuePair<string, int>(p.UserID, p.DayScores[yesterday])).ToList());
		int rank = RankOf(ladder, player.UserID);
		RankAward award = yesterdayAwards.OrderBy(a => a.UpRank).FirstOrDefault(a => rank <= a.UpRank);
		if (rank <= 0 || award == null)
		{
			return request;
		}
		if (!player.DayAwarded.Add(yesterday))
		{
			request.RewardResult = Respond_S2C.AlreadyRewarded;
			return request;
		}
		request.RewardResult = Respond_S2C.Succeeded;
		request.RewardRank = rank;
		request.RewardJewel = award.Jewel;
		request.RewardCoin = award.Coin;
		return request;
	}

	/// <summary>
	/// A cheating upload keeps the stored best; the role of the client's best (as in its handshake)
	/// and the runs are taken either way.
	/// </summary>
	EndlessScore UpdateEndless(Player player, EndlessScore request)
	{
		EndlessScore reply = new EndlessScore();
		reply.RankBefore = RankOf(EndlessLadder(), player.UserID);
		if (!request.IsCheating && request.Score > player.EndlessScore)
		{
			player.EndlessScore = request.Score;
		}
		player.Role = player.EndlessRole = request.Role;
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
		if (request.newRank <= 0)
		{
			return request;
		}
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
	/// Up to Neighbours rows above and below rank, each list in rank order; an unranked player
	/// (rank 0) stands below the last row. An endless row shows the role of the best run.
	/// </summary>
	void Around(List<KeyValuePair<string, int>> ladder, int rank, List<LadderRowInfo> upper, List<LadderRowInfo> lower, bool endless = false)
	{
		if (rank <= 0)
		{
			rank = ladder.Count + 1;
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
