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
		Assert.Contains("ScoreGold/Gold  " + SceneManager.Instance.GoldCoinEarned, screen);
	}

	[Fact]
	public void AFallOffersARevivePaidInGemsOrEndsTheStage()
	{
		StartStage(102);
		JewelMgr.Instance.AddJewel(100);
		int jewels = JewelMgr.Instance.jewel;
		Program.Run("frames 30");
		SimDriving.Instance.Die();
		Program.Run("frames 2");
		Assert.Contains("Hlw3_NewReviveDlg/Revive", Program.Screen());

		Program.Run("click UIDlgMount/Hlw3_NewReviveDlg/Revive");
		Program.Run("frames 2");
		Assert.False(SimDriving.Instance.IsDead);
		Assert.Equal(jewels - SysConfig.Instance.IdMap_Revive[0].val, JewelMgr.Instance.jewel);
		Assert.DoesNotContain("Hlw3_NewReviveDlg", Program.Screen());
		float z = SimDriving.Position.z;
		Program.Run("frames 10");
		Assert.True(SimDriving.Position.z > z);

		SimDriving.Instance.Die();
		Program.Run("frames 2");
		Program.Run("click UIDlgMount/Hlw3_NewReviveDlg/GiveUp");
		Program.Run("frames 60");
		Assert.False(SceneManager.IsInStage);
		Assert.Contains("Hlw3_NewResultWindow", Program.Screen());
	}

	[Fact]
	public void StartPropsInStockWorkAsTheRunStartsAndRoadPropsWhenPickedUp()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		PropManager.Instance.OnBuyProp(101, 1);
		int magnets = PropManager.Instance.getPropNum(101);
		StageManager.Instance.prepareStageIndex = 102;
		GameNodeMessage.Instance.Execute(GameNode.StartFighting);
		Assert.Equal(magnets - 1, PropManager.Instance.getPropNum(101));

		// With the magnet on, coins come in from every lane ahead, not just the runner's.
		Program.Run("frames 45");
		int inLaneOnly = 0;
		foreach (RoadClip clip in SceneGen.Instance.GetRoadClips())
			foreach (Prop p in clip.GetComponentsInChildren<Prop>())
				if (p.transform.position.z < SimDriving.Position.z && Mathf.Abs(p.transform.position.x) > 2f)
					inLaneOnly++;
		Assert.Equal(0, inLaneOnly);
		Assert.True(SceneManager.Instance.GoldCoinEarned > 0);

		int gold = SceneManager.Instance.GoldCoinEarned;
		PropManager.Instance.OnEatProp(2);
		Assert.Equal(gold + 1, SceneManager.Instance.GoldCoinEarned);
	}
}
