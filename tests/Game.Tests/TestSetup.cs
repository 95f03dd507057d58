using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("ByName", "Game.Tests")]

// Runs the test classes one after another in name order, so a run is the same every time (the
// game's state lives in statics, as in the engine).
public class ByName : ITestCollectionOrderer
{
	public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
	{
		return collections.OrderBy(c => c.DisplayName, StringComparer.Ordinal);
	}
}

// Gives the test run its own data and download folders and free ports for the game-server and
// download-server stand-ins.
static class TestSetup
{
	[ModuleInitializer]
	internal static void Init()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", NewDataFolder());
		Environment.SetEnvironmentVariable(DownloadServerStandIn.FolderEnvName, NewDataFolder());
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", FreePort().ToString());
		Environment.SetEnvironmentVariable(DownloadHost.EnvName, "http://127.0.0.1:" + FreePort() + "/");
	}

	static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// Runs frames until done, for up to 10 s of real time: frames run faster than real time, and
	// the servers on this machine answer in real time.
	public static void RunUntil(Func<bool> done)
	{
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < 10)
		{
			UnityEngine.PlayerLoop.RunFrame();
			System.Threading.Thread.Sleep(1);
		}
		Assert.True(done());
	}

	// Stops a test's game server and waits until the game's client has seen its connection close,
	// so the next test's start connects to that test's own server.
	public static void Stop(GameServerStandIn server)
	{
		server.Dispose();
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		while (SocketDriver.instance.IsConnected() && clock.Elapsed.TotalSeconds < 5)
			System.Threading.Thread.Sleep(1);
	}

	// A gift pack offered at the start gate waits for the player to close it.
	public static void ClosePackOffers()
	{
		while (Program.Screen().Contains("UIDlgMount/NodePackDlg/Close"))
			Program.Run("click UIDlgMount/NodePackDlg/Close");
	}

	// Ends a run a test left going and taps through the windows its end queues (a role unlocked,
	// a weekly reward, a new record, boxes picked up on the road) to the result, so none waits for
	// the next test.
	public static void EndRun()
	{
		if (!SceneManager.IsInStage)
			return;
		StageManager.Instance.EndStage(SceneManager.Instance.GetCurrentStageID(), false);
		WalkToResult();
	}

	public static void WalkToResult()
	{
		string[] taps = { "UIWindowMount/UnlockRoleWindow", "UIWindowMount/WeeklyMissionAwardWindow/Ok",
			"UIWindowMount/NewRecordWindow/Continue", "UITipMount/RoleUnlockTip",
			"UITipMount/BuyRandomItemTip/OpenBox", "UITipMount/BuyRandomItemTip/Continue" };
		for (int i = 0; i < 40 && !Program.Screen().Contains("UIWindowMount/Hlw3_NewResultWindow/"); i++)
		{
			string tap = taps.FirstOrDefault(t => Program.At(t) != null);
			if (tap != null)
				Program.Run("click " + tap);
			Program.Run("frames 30");
		}
	}

	public static string NewDataFolder()
	{
		return Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	}
}
