using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using DotaProto;
using ProtoBuf;
using UnityEngine;
using Xunit;

// The online jobs: the game against the game-server stand-in, with other players
// speaking to the stand-in over their own connections.
public class OnlineTests : IDisposable
{
	readonly GameServerStandIn server = GameServerStandIn.Start(SocketDriver.Port);

	public void Dispose()
	{
		TestSetup.Stop(server);
	}

	// Another player: its own connection, each request answered before the next.
	class Rival : IDisposable
	{
		readonly TcpClient client = new TcpClient();
		readonly NetworkStream stream;

		/// <summary>
		/// Connects to loopback on the port the game uses and sends the handshake before anything
		/// else, so the server has this player's user id, social id and name before any later
		/// request.
		/// </summary>
		public Rival(string id, string socialID, string name)
		{
			client.Connect(IPAddress.Loopback, SocketDriver.Port);
			stream = client.GetStream();
			SocialInfo me = new SocialInfo();
			me.UserID = id;
			me.SocialID = socialID;
			me.AvatarName = name;
			me.Role = 1;
			// No reply is read here. The next Ask reads the next frame on the stream and requires
			// it to carry the op code that Ask itself sent.
			Send(OptCode.Handshake, me);
		}

		public void Send(OptCode code, IExtensible body)
		{
			// Uses the same SocketDriver framing as the game, so the server cannot tell a rival's
			// frames from the game's.
			byte[] frame = SocketDriver.Frame(code, body);
			stream.Write(frame, 0, frame.Length);
		}

		/// <summary>
		/// Sends one request and reads exactly one frame back. The frame must exist and carry the
		/// request's op code. Replies are matched only by order, so each Ask relies on the previous
		/// request's reply having been read already. If the parsed message is not a T, the cast
		/// returns null.
		/// </summary>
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
			// The body is null and the server-time reply is thrown away. Only the round trip
			// matters.
			Ask<DotaProto.ServerTime>(OptCode.RequestServerTime_C2S, null);
		}

		public void Dispose()
		{
			client.Close();
		}
	}

	/// <summary>
	/// Starts the routine on the scene controller, wrapped by Then, and keeps frames running until
	/// the wrapper sets finished. The flag is set only after the routine and any coroutines it
	/// yields on have finished.
	/// </summary>
	static void Run(System.Collections.IEnumerator routine)
	{
		bool finished = false;
		SceneControl.Instance.StartCoroutine(Then(routine, () => finished = true));
		TestSetup.RunUntil(() => finished);
	}

	static System.Collections.IEnumerator Then(System.Collections.IEnumerator routine, Action done)
	{
		// Yielding the started coroutine makes Unity resume here only once the inner routine is
		// done, so done() always runs after it.
		yield return SceneControl.Instance.StartCoroutine(routine);
		done();
	}

	static void Home()
	{
		// Reloads the loading level and waits for the socket to connect. Tests also call Home
		// again partway through, to bring the game up once more against the current server.
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		TestSetup.RunUntil(() => SocketDriver.instance.IsConnected());
	}

	/// <summary>
	/// Copies only the fields down to whole seconds. Callers pass DateTime.Now values, so the times
	/// come from the local clock.
	/// </summary>
	static TimeConfig At(DateTime t)
	{
		TimeConfig c = new TimeConfig();
		c.year = t.Year; c.month = t.Month; c.day = t.Day; c.hour = t.Hour; c.min = t.Minute; c.sec = t.Second;
		return c;
	}

	/// <summary>
	/// Builds an event that started a day ago, with ranking ending at rankEnd and awards open until
	/// two days from now. A rankEnd one minute in the past moves the client into Awarding, as the
	/// arena test shows. The single band has UpRank 5 and pays 30 jewels; a player at rank 2
	/// receives those 30. RealAwardUpRank 1 keeps the real prize for rank 1 only.
	/// </summary>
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

	/// <summary>
	/// Builds a collect event that is in its ranking window now. propIndex is the prop whose
	/// pickups are counted for the festival; the tests use 801.
	/// </summary>
	static CollectRankInfo Festival(int id, int propIndex)
	{
		CollectRankInfo info = new CollectRankInfo();
		info.EventID = id;
		info.StartTime = At(DateTime.Now.AddDays(-1));
		info.RankEndTime = At(DateTime.Now.AddDays(1));
		info.AwardEndTime = At(DateTime.Now.AddDays(2));
		info.Headline = "Lantern festival";
		info.Intro = "";
		info.RefAsset = "";
		info.PropIndex = propIndex;
		info.RankDisplayCount = 10;
		return info;
	}

	[Fact]
	public void EndlessScoreClimbsTheLadderAndTheRivalsToCatchComeFromIt()
	{
		Home();
		// The rival's 1000 must be on the server before the game uploads its own score. Sync waits
		// for that before the connection closes.
		using (Rival rival = new Rival("rival-o1", "S-O1", "Rival"))
		{
			UploadSingleScore best = new UploadSingleScore();
			best.Score = 1000;
			rival.Send(OptCode.UploadSingleScore_C2S, best);
			rival.Sync();
		}
		// The player uploads 800, under the rival's 1000. The ladder then puts the player at rank
		// 2, with the rival as the only player above.
		Run(NetRoutine.UploadSingleScore_Coroutine(800));
		SocketDriver.WaitPacket wait = new SocketDriver.WaitPacket();
		Run(NetRoutine.CheckNetEndlessScore_Coroutine(wait));

		EndlessScore ladder = (EndlessScore)wait.ResponseProtoData;
		Assert.Equal(800, UserInfo.EndlessScore);
		Assert.Equal(2, ladder.RankAfter);
		Assert.Equal("Rival", ladder.UpperRankPlayers.Single().AvatarName);

		List<CatchingList.CatchingInfo> shown = new List<CatchingList.CatchingInfo>();
		// The casts give null for any event whose object is not a CatchingInfo. The final null
		// entry checks for that.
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
			// Removing the listener in finally keeps it from staying registered on the global
			// dispatcher if an assertion fails.
			GlobalDispatcher.removeEvent(CatchingList.Key_ShowNextCatching, listen);
		}
		// Three events are expected across the request and the two ShowNext calls. The order is:
		// own record, then the rival from the global ladder with 1000, then null once there is no
		// one left to catch.
		Assert.Equal(CatchingList.CatchingSource.SelfRecord, shown[0].source);
		Assert.Equal(CatchingList.CatchingSource.GlobalLadder, shown[1].source);
		Assert.Equal(1000, shown[1].info.Score);
		Assert.Null(shown[2]);
	}

	// An endless run from Home's Start; once the check passes, inRun plays its part, the runner
	// falls, the player gives up the revive and the result shows. The day's trial role is left for
	// a later first run.
	static void EndlessRun(Func<bool> during, Action inRun = null)
	{
		// Saves the trial-role day and restores it in finally, whatever happens in the run.
		string trialDay = PlayerData.GetString("ExperienceRole_Time");
		try
		{
			JewelMgr.Instance.AddJewel(100);
			// Chooses the endless stage before the Start clicks, so both Start buttons lead into
			// an endless run.
			StageManager.Instance.prepareStageIndex = SysConfig.Instance.IdMap_EndlessStageIndex;
			Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Start");
			Program.Run("click UIWindowMount/Hlw3_NewPrepareWindow/Start");
			// Closes pack dialogs that pop up before the run, at most five times, so the loop
			// cannot go on forever.
			for (int i = 0; i < 5 && Program.Screen().Contains("NodePackDlg/Close"); i++)
				Program.Run("click UIDlgMount/NodePackDlg/Close");
			TestSetup.RunUntil(during);
			if (inRun != null)
				inRun();
			// Forces the fall once the test's own step has run. The revive dialog that follows is
			// then refused.
			SimDriving.Instance.Die();
			TestSetup.RunUntil(() => Program.Screen().Contains("Hlw3_NewReviveDlg/GiveUp"));
			Program.Run("click UIDlgMount/Hlw3_NewReviveDlg/GiveUp");
			// After giving up, the game shows either a new-record window or the ladder result
			// directly. The record window is dismissed first, so both paths end on the ladder
			// result.
			TestSetup.RunUntil(() => Program.Screen().Contains("NewRecordWindow/Continue") || Program.Screen().Contains("ResultLimitless(Clone)/Ladder/"));
			if (Program.Screen().Contains("NewRecordWindow/Continue"))
				Program.Run("click UIWindowMount/NewRecordWindow/Continue");
			TestSetup.RunUntil(() => Program.Screen().Contains("ResultLimitless(Clone)/Ladder/"));
		}
		finally
		{
			PlayerData.SetString("ExperienceRole_Time", trialDay);
		}
	}

	[Fact]
	public void AnEndlessRunShowsTheRivalToCatchAndTheLadderAroundThePlayerOnItsResult()
	{
		Home();
		// With no arena active, the result's ladder is expected to show the endless scores, where
		// the rival's 5000 stands.
		TestSetup.RunUntil(() => global::Arena.ActiveEvent == null);
		using (Rival rival = new Rival("rival-result", "S-RS", "Leader"))
		{
			EndlessScore best = new EndlessScore();
			best.Score = 5000;
			best.Role = 3;
			// Ask is used, not Send, so the score and its role 3 are stored before the rival
			// disconnects. That role's picture is checked during the run.
			rival.Ask<EndlessScore>(OptCode.UpdateAndRequestEndlessScore_C2S, best);
		}
		// The rival shows with its own role's picture.
		EndlessRun(() => Program.Screen().Contains("CatchingIcon/Panel/Name  Leader"),
			() => Assert.Contains("CatchingIcon/Panel/Role  [" + RoleManager.Instance.GetRoleInfo(3).PicName + "]", Program.Screen()));

		// This build's own best is not kept (its package check fails), so the player stands below
		// the ladder's rows.
		string screen = Program.Screen();
		Assert.Contains("ResultLimitless(Clone)/Ladder/SubUIRankInfo(Clone)/Name  Leader", screen);
		Assert.Contains("ResultLimitless(Clone)/Ladder/SubUIRankInfo(Clone)#2/Rank  -", screen);
		Assert.Contains("ResultLimitless(Clone)/Card/Rank  0", screen);
		Program.Run("click UIWindowMount/Hlw3_NewResultWindow/Panel/ResultLimitless(Clone)/Home");
	}

	[Fact]
	public void AnEndlessRunsLadderIsReadyOnlyOnceTheArenaHasAnsweredToo()
	{
		// Arena 8 stays in ranking until tomorrow, so the run's score goes to the arena as well as
		// the endless ladder.
		server.SetArena(Arena(8, DateTime.Now.AddDays(1)));
		Home();
		TestSetup.RunUntil(() => global::Arena.QueryState() == global::Arena.State.Ranking);
		EndlessRun(() => SceneManager.Instance.RunningScore_BeforeBuff > 50);
		Program.Run("click UIWindowMount/Hlw3_NewResultWindow/Panel/ResultLimitless(Clone)/Home");
		// Sent again, the score waits (the result's ladder with it) until the arena has answered.
		UploadArenaScore before = RankChangeSystem.Instance.cacheRank_Arena;
		RankChangeSystem.Instance.SendToServer(1);
		TestSetup.RunUntil(() => RankChangeSystem.Instance.netWorkState != NetWorkState.Waiting);
		// NotSame compares references: after the resend, the cached upload is a new object, not
		// the old one changed in place.
		Assert.NotSame(before, RankChangeSystem.Instance.cacheRank_Arena);
		server.SetArena(null);
	}

	// The runs counted before the start go up with it, the run's own with its score.
	[Fact]
	public void EachRunIsCountedAndTheNextUploadSendsTheRuns()
	{
		int runs = UserInfo.IncreasedRunningTimes;
		Home();
		EndlessRun(() => SceneManager.IsInStage);
		// The cached endless upload carries the count taken before the run plus this run. The
		// local counter is then back at zero.
		Assert.Equal(runs + 1, RankChangeSystem.Instance.cacheRank_Endless.RunningTimes);
		Assert.Equal(0, UserInfo.IncreasedRunningTimes);
	}

	[Fact]
	public void ANewBestKeepsTheRoleThatMadeItOnTheLadderAndTheFriendRows()
	{
		Home();
		EndlessRun(() => SceneManager.Instance.RunningScore_BeforeBuff > 50);
		// The current avatar's role must be the one recorded with the new best and drawn as the
		// icon on both ladders.
		int role = CurPlayerData.Instance.avatarData.roleIndex;
		string icon = "Icon  [" + RoleManager.Instance.GetRoleInfo(role).PicName + "]";
		Assert.Equal(role, UserInfo.EndlessScoreRole);
		Assert.Contains("ResultLimitless(Clone)/Ladder/SubUIRankInfo(Clone)/" + icon, Program.Screen());
		Program.Run("click UIWindowMount/Hlw3_NewResultWindow/Panel/ResultLimitless(Clone)/Home");
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Ladder");
		Program.Run("click UIWindowMount/DinDin_UITopRun/Tabs/Friends");
		TestSetup.RunUntil(() => Program.Screen().Contains("Friends/Scroll/Row(Clone)/" + icon));
	}

	// The build is no signed package: the pay plugin refuses its check, so its endless scores are
	// sent as cheating.
	[Fact]
	public void ThePayPluginRefusesThePackageCheck()
	{
		Home();
		// The cheating flag follows from the refused check. PayPlugin.Recorded lists the calls the
		// plugin received, and the check call must be among them.
		Assert.True(Global.Instance.PublicKeys.IsCheating());
		Assert.Contains("checkApkMd5 dalvivoHH", PayPlugin.Recorded);
	}

	[Fact]
	public void ArenaLadderShowsFromHomeAndItsAwardIsClaimedOnce()
	{
		server.SetArena(Arena(7, DateTime.Now.AddDays(1)));
		Home();
		TestSetup.RunUntil(() => global::Arena.QueryState() == global::Arena.State.Ranking);
		using (Rival rival = new Rival("rival-o2", "S-O2", "Rival"))
		{
			UploadArenaScore score = new UploadArenaScore();
			score.EventID = 7;
			score.ArenaScore = 500;
			// The rival's 500 is stored before the game uploads 300, which puts the player at rank
			// 2 below the rival.
			rival.Ask<UploadArenaScore>(OptCode.UploadArenaScore_C2S, score);
		}
		global::Arena.instance.UpdateScore(300);
		Run(global::Arena.instance.UploadArenaScore_Coroutine(new SocketDriver.WaitPacket()));

		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Ladder");
		TestSetup.RunUntil(() => Program.Screen().Contains("ArenaContent(Clone)/Content/MyCount  300"));
		string screen = Program.Screen();
		Assert.Contains("Content/MyRank  My rank: 2", screen);
		Assert.Contains("Content/Name  Spring arena", screen);
		Assert.Contains("Row(Clone)/Name  Rival", screen);
		// No claim button is shown while the arena is still ranking.
		Assert.DoesNotContain("Content/Get", screen);

		// The ranking ends: rank 2 takes its band once.
		server.SetArena(Arena(7, DateTime.Now.AddMinutes(-1)));
		// Asks the server for the event again, so the client sees the ranking has ended.
		global::Arena.instance.QueryArenaEvent();
		TestSetup.RunUntil(() => global::Arena.QueryState() == global::Arena.State.Awarding);
		Program.Run("click UIWindowMount/DinDin_UITopRun/Back");
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Ladder");
		TestSetup.RunUntil(() => Program.Screen().Contains("ArenaContent(Clone)/Content/Get"));
		int jewels = JewelMgr.Instance.jewel;
		Program.Run("click UIWindowMount/DinDin_UITopRun/Content/ArenaContent(Clone)/Content/Get");
		// Rank 2 falls inside the single band (UpRank 5), so the claim adds exactly 30 jewels.
		TestSetup.RunUntil(() => JewelMgr.Instance.jewel == jewels + 30);
		Assert.True(global::Arena.LadderInfo.AwardInfo.Awarded);
		Assert.Contains("Content/Got", Program.Screen());

		// A rank with a real prize fills in the contact form instead.
		ArenaInfo prize = Arena(7, DateTime.Now.AddMinutes(-1));
		// Raising the real-prize cutoff to 2 covers the player's rank 2. Claiming now opens the
		// contact form instead of paying jewels.
		prize.RealAwardUpRank = 2;
		server.SetArena(prize);
		global::Arena.instance.QueryArenaEvent();
		// Waits until the client has fetched the changed event before opening the ladder again.
		TestSetup.RunUntil(() => global::Arena.ActiveEvent.RealAwardUpRank == 2);
		Program.Run("click UIWindowMount/DinDin_UITopRun/Back");
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Ladder");
		TestSetup.RunUntil(() => Program.Screen().Contains("ArenaContent(Clone)/Content/Get"));
		Program.Run("click UIWindowMount/DinDin_UITopRun/Content/ArenaContent(Clone)/Content/Get");
		GameObject form = GameObject.Find("UIWindowMount/DinDin_UITopRun/Content/ArenaContent(Clone)/PlayerInfo(Clone)");
		form.transform.Find("Name").GetComponent<UIInput>().value = "Li Lei";
		form.transform.Find("Phone").GetComponent<UIInput>().value = "13800000000";
		Program.Run("frames 1");
		Program.Run("click UIWindowMount/DinDin_UITopRun/Content/ArenaContent(Clone)/PlayerInfo(Clone)/Submit");
		TestSetup.RunUntil(() => Program.Screen().Contains("Contact details sent"));
		Assert.Equal("13800000000", global::Arena.LadderInfo.AwardInfo.PhoneNumber);
		// Removes the arena on the server and waits until the client's static state has no active
		// event, so tests that follow start without an arena.
		server.SetArena(null);
		global::Arena.instance.QueryArenaEvent();
		TestSetup.RunUntil(() => global::Arena.ActiveEvent == null);
	}

	[Fact]
	public void EventsDeclaredInTheServersFileRunAndAnArenaRunsBestSurvivesARestart()
	{
		// Stops this test's server first, so the port is free for the servers started from the
		// events file below.
		TestSetup.Stop(server);
		string file = TestSetup.NewDataFolder() + ".json";
		// The events file declares arena 9 and festival 32 on prop 402. The environment variable
		// points GameServerStandIn.Start at that file.
		System.IO.File.WriteAllText(file, System.Text.Json.JsonSerializer.Serialize(new { Arena = Arena(9, DateTime.Now.AddDays(1)), CollectEvents = new[] { Festival(32, 402) } }));
		Environment.SetEnvironmentVariable(GameServerStandIn.EventsEnvName, file);
		try
		{
			int best;
			using (GameServerStandIn declared = GameServerStandIn.Start(SocketDriver.Port))
			{
				Home();
				TestSetup.RunUntil(() => Program.Screen().Contains("Hlw3_UIMainWindow/Festival/Button") && global::Arena.QueryState() == global::Arena.State.Ranking);
				EndlessRun(() => SceneManager.Instance.RunningScore_BeforeBuff > 50);
				// The arena best is read from the client's static state after the run. The result
				// must show it on the ladder with the player ranked 1.
				best = global::Arena.ArenaScore;
				Assert.Contains("ResultLimitless(Clone)/Ladder/SubUIRankInfo(Clone)/Score  " + best, Program.Screen());
				Assert.Contains("ResultLimitless(Clone)/Card/Rank  1", Program.Screen());
				Program.Run("click UIWindowMount/Hlw3_NewResultWindow/Panel/ResultLimitless(Clone)/Home");
				// Stops the server explicitly before the second one is started on the same port.
				TestSetup.Stop(declared);
			}

			// A new process with a new server: the saved best goes up again as the game starts.
			global::Arena.ArenaScore = 0;
			global::Arena.ActiveEvent = null;
			using (GameServerStandIn declared = GameServerStandIn.Start(SocketDriver.Port))
			{
				Home();
				using (Rival rival = new Rival("rival-arena", "S-AR", "Rival"))
				{
					CollectRankLadderInfo ask = new CollectRankLadderInfo();
					ask.EventID = 9;
					// Polls through the rival until arena 9's ladder has leading ranks. That
					// happens once the restarted game has uploaded its saved best.
					TestSetup.RunUntil(() => rival.Ask<CollectRankLadderInfo>(OptCode.QueryArenaLadder_C2S, ask).LeadingRanks.Count > 0);
				}
				Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Ladder");
				TestSetup.RunUntil(() => Program.Screen().Contains("ArenaContent(Clone)/Content/MyCount  " + best));
				Program.Run("click UIWindowMount/DinDin_UITopRun/Back");
				TestSetup.Stop(declared);
			}
		}
		finally
		{
			// Cleared in finally so servers started later read no events file.
			Environment.SetEnvironmentVariable(GameServerStandIn.EventsEnvName, null);
		}
	}

	[Fact]
	public void FestivalPickupsInARunReachTheServerAndItsLadderOpensFromHome()
	{
		// Festival 31 counts prop 801 as its token.
		server.AddCollectEvent(Festival(31, 801));
		Home();
		TestSetup.RunUntil(() => CollectRank.listActive != null && CollectRank.listActive.Exists(i => i.EventID == 31));
		// Within 500 random draws, 801 must turn up at least once, so the active festival makes
		// its token one of the random pickups.
		Assert.Contains(801, Enumerable.Range(0, 500).Select(i => PropManager.Instance.DrawRandomProp()));

		// Tokens picked up in a run go to the server as it ends.
		EndlessRun(() => SceneManager.IsInStage, delegate
		{
			// Three pickups during the run. The server then holds a count of 3, and as the only
			// player the player is rank 1.
			PropManager.Instance.OnEatProp(801);
			PropManager.Instance.OnEatProp(801);
			PropManager.Instance.OnEatProp(801);
		});
		Program.Run("click UIWindowMount/Hlw3_NewResultWindow/Panel/ResultLimitless(Clone)/Home");
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Festival/Button");
		TestSetup.RunUntil(() => Program.Screen().Contains("FestivalDlg/Content/MyCount  3"));
		string screen = Program.Screen();
		Assert.Contains("FestivalDlg/Content/Name  Lantern festival", screen);
		Assert.Contains("FestivalDlg/Content/MyRank  My rank: 1", screen);
		Program.Run("click UIDlgMount/FestivalDlg/Close");
		Assert.DoesNotContain("FestivalDlg", Program.Screen());
	}

	[Fact]
	public void AFestivalsArtBundlePutsItsModelOnTheTokensOnTheRoad()
	{
		CollectRankInfo festival = Festival(33, 801);
		festival.RefAsset = "lantern";
		server.AddCollectEvent(festival);
		string bundles = System.IO.Path.Combine(DownloadServerStandIn.Folder, "dalvivo/Dalvivo_Android/AssetBundles/");
		System.IO.Directory.CreateDirectory(bundles);
		// The version list names lantern.unity3d at version 1. The bundle file holds JSON for a
		// VersionCollect component whose PropMesh points at Festival/lantern.
		System.IO.File.WriteAllText(bundles + "version.txt", "lantern.unity3d=1\n");
		System.IO.File.WriteAllText(bundles + "lantern.unity3d",
			"{\"name\":\"lantern\",\"components\":[{\"type\":\"VersionCollect\",\"fields\":{\"PropMesh\":\"Festival/lantern\"}}]}");
		using (Program.StartDownloadServer())
		{
			Home();
			// The first start downloads the bundle. Waiting for local version 1 means it is stored
			// on this machine before the game starts again.
			TestSetup.RunUntil(() => AssetBundleManager.Instance.GetLocalVersion("lantern.unity3d") == 1);
			// Started again, the festival finds its bundle on this machine; a random pickup on the
			// road drawn as its token (as Prop.Start asks) takes its model.
			Home();
			TestSetup.RunUntil(() => Singleton<CollectRank>.instance.GetVCFromEventID(33) != null);
			// Looks the token up by object name on each call, because the road's props come and go
			// during the run.
			Func<Prop> token = () => UnityEngine.Object.FindObjectsOfType<Prop>().FirstOrDefault(p => p.name == "RandomProp");
			EndlessRun(() => token() != null, delegate
			{
				// The replacement is called directly with prop 801's info and the token object.
				// The token's mesh must then be the very mesh loaded from the bundle's PropMesh
				// path.
				Singleton<CollectRank>.instance.CheckPropReplacement(PropManager.Instance.getPoppInfo(801), token().gameObject);
				Assert.Same(Resources.Load<Mesh>("Festival/lantern"), token().GetComponentInChildren<MeshFilter>().sharedMesh);
			});
		}
	}

	[Fact]
	public void RenamingGoesToTheServerWhichRefusesANameAnotherPlayerHolds()
	{
		Home();
		// The rival holds the name "Taken Name". Sync makes sure its handshake has been handled
		// before the player tries that name.
		using (Rival rival = new Rival("rival-name", "55500001", "Taken Name"))
		{
			rival.Sync();
			Program.Run("click UIWindowMount/Hlw3_UIMainWindow/OwnInfo");
			Program.Run("frames 2");
			Program.Run("click UIDlgMount/UIOwnInfoDlg/ChangeName");
			Program.Run("type UIDlgMount/ChangeAvatarName/Input Taken Name");
			TestSetup.RunUntil(() => Program.Screen().Contains("ChangeAvatarName/Refused"));
			// After the refusal, the name is unchanged and no rename is counted, so the
			// change-name entry is still shown.
			Assert.NotEqual("Taken Name", UserInfo.AvatarName);
			Assert.Equal(0, UserInfo.TimesOfChangingName);
			Assert.Contains("UIOwnInfoDlg/ChangeName  ", Program.Screen());

			Program.Run("type UIDlgMount/ChangeAvatarName/Input New Name");
			TestSetup.RunUntil(() => !Program.Screen().Contains("ChangeAvatarName/"));
			Program.Run("frames 1");
			string screen = Program.Screen();
			Assert.Contains("UIOwnInfoDlg/Name  New Name", screen);
			Assert.DoesNotContain("UIOwnInfoDlg/ChangeName  ", screen);
			// The accepted rename is counted once, and the change-name entry is no longer shown.
			Assert.Equal(1, UserInfo.TimesOfChangingName);
			ChangeAvatarName ask = new ChangeAvatarName();
			ask.AvatarName = "New Name";
			// The server now refuses the rival the name the player just took.
			Assert.Equal(Respond_S2C.Failed, rival.Ask<ChangeAvatarName>(OptCode.ChangeAvatarName_C2S, ask).result);
		}

		// Starting again reloads the player from the server, and the new name and the spent rename
		// remain.
		Home();
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/OwnInfo");
		Program.Run("frames 2");
		Assert.Contains("UIOwnInfoDlg/Name  New Name", Program.Screen());
		Assert.DoesNotContain("UIOwnInfoDlg/ChangeName  ", Program.Screen());
	}

	[Fact]
	public void FriendsInviteAcceptAndRemoveThroughTheFriendTab()
	{
		Home();
		using (Rival rival = new Rival("rival-o4", "S-O4", "Rival"))
		{
			string tab = "UIWindowMount/DinDin_UITopRun/Content/FriendContent(Clone)/";
			Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Ladder");
			Program.Run("click UIWindowMount/DinDin_UITopRun/Tabs/Friends");
			TestSetup.RunUntil(() => Program.Screen().Contains(tab + "Reco/Scroll/Row(Clone)/Name  Rival"));

			// An invitation that comes while the tab is open shows once the tab is shown again.
			InviteFriendRequest invite = new InviteFriendRequest();
			invite.targetUserID = UserInfo.UserID;
			// The invitation reaches the server while the friend tab is open. The client only
			// picks it up once the tab is shown again.
			Assert.Equal(Respond_S2C.Succeeded, rival.Ask<InviteFriendRequest>(OptCode.InviteFriendRequest_C2S, invite).result);
			Program.Run("click UIWindowMount/DinDin_UITopRun/Tabs/Ladder");
			// Switching to the ladder tab removes the friend content from the screen. Showing the
			// friend tab again builds it anew.
			Assert.DoesNotContain(tab, Program.Screen());
			Program.Run("click UIWindowMount/DinDin_UITopRun/Tabs/Friends");
			TestSetup.RunUntil(() => FriendSystem.instance.listInvitation != null && FriendSystem.instance.listInvitation.Count == 1);
			Program.Run("click " + tab + "Invitations");
			Program.Run("frames 2");
			Assert.Contains("UIFriendInvitationDlg/Scroll/Row(Clone)/Name  Rival", Program.Screen());

			Program.Run("click UIDlgMount/UIFriendInvitationDlg/Scroll/Row(Clone)/Agree");
			TestSetup.RunUntil(() => Program.Screen().Contains(tab + "Friends/Scroll/Row(Clone)#2/Name  Rival"));

			// A long press on the friend's row asks, and OK removes the friend on the server too.
			Program.Run("press " + tab + "Friends/Scroll/Row(Clone)#2");
			Program.Run("frames 40");
			Program.Run("release");
			Program.Run("click UIDlgMount/SelectDlg/Ok");
			TestSetup.RunUntil(() => !Program.Screen().Contains(tab + "Friends/Scroll/Row(Clone)#2/Name  Rival"));
			// Checks the rival's own friend list on the server: the player must be gone from it,
			// not just from the screen.
			Assert.DoesNotContain(rival.Ask<RequestFriendList>(OptCode.RequestFriendList_C2S, new RequestFriendList()).friendList, f => f.BasicInfo.UserID == UserInfo.UserID);

			// Found again by social id and invited back.
			Program.Run("click " + tab + "Friends/Scroll/Add");
			Program.Run("frames 2");
			Program.Run("type UIDlgMount/UIAddFriendDlg/Input S-O4");
			TestSetup.RunUntil(() => Program.Screen().Contains("UIAddFriendDlg/User/Name  Rival"));
			Program.Run("click UIDlgMount/UIAddFriendDlg/User/Invite");
			TestSetup.RunUntil(() => Program.Screen().Contains("Invitation sent"));
			// The rival's server-side invitations hold exactly one entry, and it comes from the
			// player.
			Assert.Equal(UserInfo.UserID, rival.Ask<RequestFriendList>(OptCode.RequestFriendList_C2S, new RequestFriendList()).invitationList.Single().UserID);
		}
	}

	[Fact]
	public void ContactDetailsAreStoredOnTheContactServerOnceAndShareAsksTheShareSdk()
	{
		using (Program.StartDownloadServer())
		{
			// The download server writes each contact send it stores into this file, one line per
			// send.
			string stored = System.IO.Path.Combine(DownloadServerStandIn.Folder, "setqq.txt");
			Home();
			Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Ladder");
			string contact = "UIWindowMount/DinDin_UITopRun/Content/LadderContent(Clone)/Contact";
			GameObject.Find(contact + "/QQ").GetComponent<UIInput>().value = "12345";
			Program.Run("click " + contact + "/Send");
			TestSetup.RunUntil(() => GameObject.Find(contact) == null);
			Assert.Contains("qq=12345", System.IO.File.ReadAllLines(stored).Single());
			// The QQ number is also kept in local player data.
			Assert.Equal("12345", PlayerData.GetString("PlayerQQ", string.Empty));

			// The server holds this award's details, so a second send stores nothing more.
			Program.Run("click UIWindowMount/DinDin_UITopRun/Back");
			Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Ladder");
			Program.Run("click " + contact + "/Send");
			TestSetup.RunUntil(() => GameObject.Find(contact) == null);
			// Still one line: the second send stored nothing new.
			Assert.Single(System.IO.File.ReadAllLines(stored));

			string capture = Application.persistentDataPath + "/capture.png";
			// The old capture is deleted first, so the byte check can only pass on a file written
			// by this share.
			System.IO.File.Delete(capture);
			Program.Run("click UIWindowMount/DinDin_UITopRun/Content/LadderContent(Clone)/Share");
			PlayerLoop.RunFrame();
			// Social.Recorded lists the calls made to the share SDK. The WeChat app setup must
			// come before the circle share, which takes the capture's path.
			Assert.Contains("SetWechatAppIdAndSecret wx-local-app local-secret", Social.Recorded);
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, System.IO.File.ReadAllBytes(capture).Take(4));
			Assert.Contains("DirectShare WEIXIN_CIRCLE  " + capture, Social.Recorded);
		}
	}

	// The rival invites the player, who accepts, and then reaches the score mission.
	static void FriendAtMission(Rival rival, string id, int missionID)
	{
		InviteFriendRequest invite = new InviteFriendRequest();
		invite.targetUserID = UserInfo.UserID;
		// The invitation is stored through Ask before the player accepts it by the rival's user
		// id.
		rival.Ask<InviteFriendRequest>(OptCode.InviteFriendRequest_C2S, invite);
		Run(FriendSystem.instance.RespondFriendInvitation_Coroutine(id, true, null));
		UpdateScoreMissionID mission = new UpdateScoreMissionID();
		mission.ID = missionID;
		// The rival's score mission sets which friend-award tiers the player can claim.
		rival.Ask<UpdateScoreMissionID>(OptCode.UpdateScoreMissionID_C2S, mission);
	}

	[Fact]
	public void AFriendsMissionProgressLightsTheFriendTabsRedDotAndPaysItsAwardOnce()
	{
		Home();
		using (Rival rival = new Rival("rival-award", "S-AW", "Climber"))
			FriendAtMission(rival, "rival-award", 6);
		string dot = "UIWindowMount/DinDin_UITopRun/Tabs/Friends/Notify  [notify]";
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Ladder");
		TestSetup.RunUntil(() => Program.Screen().Contains(dot));

		List<int[]> paid = new List<int[]>();
		Run(FriendSystem.instance.FetchFriendAward_Coroutine("rival-award", (res, lev, count) => paid.Add(new[] { (int)res, lev, count })));
		Run(FriendSystem.instance.FetchFriendAward_Coroutine("rival-award", (res, lev, count) => paid.Add(new[] { (int)res, lev, count })));
		Assert.Equal(new[] { (int)Respond_S2C.Succeeded, 1, 1 }, paid[0]);
		Assert.Equal((int)Respond_S2C.Failed, paid[1][0]);
		// After the claim, the friend's last awarded mission is tier 5, and the tab's red dot goes
		// out.
		Assert.Equal(5, FriendSystem.instance.listFriendInfo.Single(f => f.BasicInfo.UserID == "rival-award").LastAwardMissionID);
		Assert.DoesNotContain(dot, Program.Screen());
	}

	// Past the mission tiers the friend award pays for each 15 runs of the friend; a claim of two
	// pays twice the coins and leaves the award shown for the next claim as it was.
	[Fact]
	public void AFriendsRunsAwardPaysItsCountAndKeepsItsAmountForTheNextClaim()
	{
		Home();
		using (Rival rival = new Rival("rival-runs", "S-RU", "Runner"))
		{
			FriendAtMission(rival, "rival-runs", 15);
			// Claims tiers 5, 10 and 15 in turn, so only the runs award is left.
			for (int tier = 0; tier < 3; tier++)
				Run(FriendSystem.instance.FetchFriendAward_Coroutine("rival-runs", (res, lev, count) => { }));
			EndlessScore runs = new EndlessScore();
			runs.RunningTimes = 30;
			// 30 runs over a step of 15 gives a count of 2. At 500 coins each, one claim pays
			// 1000.
			rival.Ask<EndlessScore>(OptCode.UpdateAndRequestEndlessScore_C2S, runs);
		}
		string row = "UIWindowMount/DinDin_UITopRun/Content/FriendContent(Clone)/Awards/Scroll/Row(Clone)/";
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Ladder");
		Program.Run("click UIWindowMount/DinDin_UITopRun/Tabs/Friends");
		TestSetup.RunUntil(() => Program.Screen().Contains(row + "Lev  30/15(runs)"));
		Assert.Contains(row + "Num  500", Program.Screen());
		int coins = GoldMgr.Instance.coin;
		Program.Run("click " + row + "Get");
		TestSetup.RunUntil(() => GoldMgr.Instance.coin == coins + 1000);

		Program.Run("click UIWindowMount/DinDin_UITopRun/Tabs/Ladder");
		Program.Run("click UIWindowMount/DinDin_UITopRun/Tabs/Friends");
		// Once claimed, the runs counter goes back to 0 of 15, and the amount per award stays 500.
		TestSetup.RunUntil(() => Program.Screen().Contains(row + "Lev  0/15(runs)"));
		Assert.Contains(row + "Num  500", Program.Screen());
	}

	// The score missions run on from the first to 15, where the friend award's tiers (5, 10, 15)
	// and the guide tips (4, 6) wait, each with its three tasks.
	[Fact]
	public void TheScoreMissionsRunOnToTheFriendAwardsLastTier()
	{
		Home();
		ConfigScoreMission missions = Global.Instance.configList.configScoreMission;
		ScoreMission mission = missions.GetScoreMission(missions.DefaultTaskID);
		// Follows NextMissionID from the default mission. The fifteen missions reached must carry
		// IDs 1 to 15 in order, each with exactly three tasks whose FinishCount is above zero.
		for (int id = 1; id <= 15; id++, mission = missions.GetScoreMission(mission.NextMissionID))
		{
			Assert.Equal(id, mission.ID);
			Assert.Equal(3, mission.listScoreTaskInfo.Count(t => t.FinishCount > 0));
		}
	}
}
