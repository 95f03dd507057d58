using System;
using UnityEngine;
using Xunit;

// Running a stage (R1, R2, R5, R6): from the start gate through the run to its end.
public class RunTests : IDisposable
{
	readonly GameServerStandIn server = GameServerStandIn.Start(SocketDriver.Port);

	public void Dispose()
	{
		if (SceneManager.IsInStage)
		{
			StageManager.Instance.EndStage(SceneManager.Instance.GetCurrentStageID(), false);
		}
		server.Dispose();
	}

	static void StartStage(int stageIndex)
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		StageManager.Instance.prepareStageIndex = stageIndex;
		GameNodeMessage.Instance.Execute(GameNode.StartFighting);
		Program.Run("frames 1");
	}

	[Fact]
	public void StartGateRunsTheStageAndScoreGoldAndDistanceGrow()
	{
		StartStage(102);
		Assert.True(SceneManager.IsInStage);
		Assert.Contains("Hlw3_UIRunnerWindow", Program.Screen());
		Program.Run("frames 120");
		Assert.True(SceneManager.Instance.Distance > 20f);
		Assert.True(SceneManager.Instance.GoldCoinEarned > 0);
		string screen = Program.Screen();
		Console.WriteLine(screen);
		Assert.Contains("ScoreGold/Gold  " + SceneManager.Instance.GoldCoinEarned, screen);
	}
}
