using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DotaProto;
using ProtoBuf;
using UnityEngine;
using Xunit;

// The online jobs (O1-O5): the game against the game-server stand-in, with other players
// speaking to the stand-in over their own connections.
public class OnlineTests : IDisposable
{
	readonly GameServerStandIn server = GameServerStandIn.Start(SocketDriver.Port);

	public void Dispose()
	{
		server.Dispose();
	}

	// Another player: its own connection, each request answered before the next.
	class Rival : IDisposable
	{
		readonly TcpClient client = new TcpClient();
		readonly NetworkStream stream;

		public Rival(string id, string socialID, string name)
		{
			client.Connect(IPAddress.Loopback, SocketDriver.Port);
			stream = client.GetStream();
			SocialInfo me = new SocialInfo();
			me.UserID = id;
			me.SocialID = socialID;
			me.AvatarName = name;
			me.Role = 1;
			Send(OptCode.Handshake, me);
		}

		public void Send(OptCode code, IExtensible body)
		{
			byte[] frame = SocketDriver.Frame(code, body);
			stream.Write(frame, 0, frame.Length);
		}

		public T Ask<T>(OptCode code, IExtensible body) where T : class
		{
			Send(code, body);
			OptCode got;
			byte[] reply;
			Assert.True(SocketDriver.ReadFrame(stream, out got, out reply));
			Assert.Equal(code, got);
			return SocketDriver.Parse(got, reply) as T;
		}

		// Waits until the server has handled everything sent before.
		public void Sync()
		{
			Ask<DotaProto.ServerTime>(OptCode.RequestServerTime_C2S, null);
		}

		public void Dispose()
		{
			client.Close();
		}
	}

	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 600 && !done(); i++)
			PlayerLoop.RunFrame();
		Assert.True(done());
	}

	static void Run(System.Collections.IEnumerator routine)
	{
		bool finished = false;
		SceneControl.Instance.StartCoroutine(Then(routine, () => finished = true));
		RunUntil(() => finished);
	}

	static System.Collections.IEnumerator Then(System.Collections.IEnumerator routine, Action done)
	{
		yield return SceneControl.Instance.StartCoroutine(routine);
		done();
	}

	static void Home()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		RunUntil(() => SocketDriver.instance.IsConnected());
	}

	static TimeConfig At(DateTime t)
	{
		TimeConfig c = new TimeConfig();
		c.year = t.Year; c.month = t.Month; c.day = t.Day; c.hour = t.Hour; c.min = t.Minute; c.sec = t.Second;
		return c;
	}

	static ArenaInfo Arena(int id, DateTime rankEnd)
	{
		ArenaInfo info = new ArenaInfo();
		info.EventID = id;
		info.StartTime = At(DateTime.Now.AddDays(-1));
		info.RankEndTime = At(rankEnd);
		info.AwardEndTime = At(DateTime.Now.AddDays(2));
		info.Headline = "Spring arena";
		info.Intro = "";
		info.RealAwardUpRank = 1;
		info.RankDisplayCount = 10;
		RankAward award = new RankAward();
		award.UpRank = 5;
		award.Jewel = 30;
		award.RealAwardName = "";
		info.Award.Add(award);
		return info;
	}

	[Fact]
	public void EndlessScoreClimbsTheLadderAndTheRivalsToCatchComeFromIt()
	{
		Home();
		using (Rival rival = new Rival("rival-o1", "S-O1", "Rival"))
		{
			UploadSingleScore best = new UploadSingleScore();
			best.Score = 1000;
			rival.Send(OptCode.UploadSingleScore_C2S, best);
			rival.Sync();
		}
		Run(NetRoutine.UploadSingleScore_Coroutine(800));
		SocketDriver.WaitPacket wait = new SocketDriver.WaitPacket();
		Run(NetRoutine.CheckNetEndlessScore_Coroutine(wait));

		EndlessScore ladder = (EndlessScore)wait.ResponseProtoData;
		Assert.Equal(800, UserInfo.EndlessScore);
		Assert.Equal(2, ladder.RankAfter);
		Assert.Equal("Rival", ladder.UpperRankPlayers.Single().AvatarName);

		List<CatchingList.CatchingInfo> shown = new List<CatchingList.CatchingInfo>();
		Events.Listener listen = e => shown.Add(e.getObject() as CatchingList.CatchingInfo);
		GlobalDispatcher.registEvent(CatchingList.Key_ShowNextCatching, listen);
		try
		{
			Run(CatchingList.Instance.Request_Coroutine());
			CatchingList.Instance.ShowNext();
			CatchingList.Instance.ShowNext();
		}
		finally
		{
			GlobalDispatcher.removeEvent(CatchingList.Key_ShowNextCatching, listen);
		}
		Assert.Equal(CatchingList.CatchingSource.SelfRecord, shown[0].source);
		Assert.Equal(CatchingList.CatchingSource.GlobalLadder, shown[1].source);
		Assert.Equal(1000, shown[1].info.Score);
		Assert.Null(shown[2]);
	}

	[Fact]
	public void ArenaLadderShowsFromHomeAndItsAwardIsClaimedOnce()
	{
		server.SetArena(Arena(7, DateTime.Now.AddDays(1)));
		Home();
		RunUntil(() => global::Arena.QueryState() == global::Arena.State.Ranking);
		using (Rival rival = new Rival("rival-o2", "S-O2", "Rival"))
		{
			UploadArenaScore score = new UploadArenaScore();
			score.EventID = 7;
			score.ArenaScore = 500;
			rival.Ask<UploadArenaScore>(OptCode.UploadArenaScore_C2S, score);
		}
		global::Arena.instance.UpdateScore(300);
		Run(global::Arena.instance.UploadArenaScore_Coroutine(new SocketDriver.WaitPacket()));

		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Ladder");
		RunUntil(() => Program.Screen().Contains("ArenaContent(Clone)/Content/MyCount  300"));
		string screen = Program.Screen();
		Assert.Contains("Content/MyRank  My rank: 2", screen);
		Assert.Contains("Content/Name  Spring arena", screen);
		Assert.Contains("Row(Clone)/Name  Rival", screen);
		Assert.DoesNotContain("Content/Get", screen);

		// The ranking ends: rank 2 takes its band once.
		server.SetArena(Arena(7, DateTime.Now.AddMinutes(-1)));
		global::Arena.instance.QueryArenaEvent();
		RunUntil(() => global::Arena.QueryState() == global::Arena.State.Awarding);
		Program.Run("click UIWindowMount/DinDin_UITopRun/Back");
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Ladder");
		RunUntil(() => Program.Screen().Contains("ArenaContent(Clone)/Content/Get"));
		int jewels = JewelMgr.Instance.jewel;
		Program.Run("click UIWindowMount/DinDin_UITopRun/Content/ArenaContent(Clone)/Content/Get");
		RunUntil(() => JewelMgr.Instance.jewel == jewels + 30);
		Assert.True(global::Arena.LadderInfo.AwardInfo.Awarded);
		Assert.Contains("Content/Got", Program.Screen());
		server.SetArena(null);
		global::Arena.instance.QueryArenaEvent();
		RunUntil(() => global::Arena.ActiveEvent == null);
	}
}
