using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Running a stage: from the start gate through the run to its end.
public class RunTests : IDisposable
{
	readonly GameServerStandIn server = GameServerStandIn.Start(SocketDriver.Port);

	public void Dispose()
	{
		TestSetup.EndRun();
		server.Dispose();
	}


	void StartStage(int stageIndex)
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		StageManager.Instance.prepareStageIndex = stageIndex;
		GameNodeMessage.Instance.Execute(GameNode.StartFighting);
		TestSetup.ClosePackOffers();
		Program.Run("frames 1");
	}

	[Fact]
	public void HomeStartRunsAStageAndScoreGoldAndDistanceGrow()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		UIWindowMount.ChangeWindow(UIWindowId.Home, null);
		Program.Run("frames 1");
		StageManager.Instance.prepareStageIndex = 102;
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Start");
		Program.Run("click UIWindowMount/Hlw3_NewPrepareWindow/Start");
		TestSetup.ClosePackOffers();
		Program.Run("frames 1");
		Assert.True(SceneManager.IsInStage);
		Assert.Equal(102, SceneManager.Instance.GetCurrentStageID());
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
		Assert.Contains("Hlw3_NewReviveDlg/Need  " + SysConfig.Instance.IdMap_Revive[0].val, Program.Screen());

		Program.Run("click UIDlgMount/Hlw3_NewReviveDlg/Revive");
		Program.Run("frames 2");
		Assert.False(SimDriving.Instance.IsDead);
		Assert.Equal(jewels - SysConfig.Instance.IdMap_Revive[0].val, JewelMgr.Instance.jewel);
		Assert.DoesNotContain("Hlw3_NewReviveDlg", Program.Screen());
		Assert.Contains("Hlw3_UIRunnerWindow/ReviveSkillEffect(Clone)", Program.Screen());
		float z = SimDriving.Position.z;
		Program.Run("frames 10");
		Assert.True(SimDriving.Position.z > z);

		SimDriving.Instance.Die();
		Program.Run("frames 2");
		Program.Run("click UIDlgMount/Hlw3_NewReviveDlg/GiveUp");
		Program.Run("frames 60");
		Assert.False(SceneManager.IsInStage);
		Assert.Contains("Hlw3_NewResultWindow", Program.Screen());

		// The panel's score and gold count up from 0 to the finished run's.
		Program.Run("frames 60");
		const string panel = "UIWindowMount/Hlw3_NewResultWindow/Panel/ResultStages(Clone)/";
		Assert.Contains(panel + "Score  " + (int)SceneManager.Instance.StageScore_AfterBuff + "\n", Program.Screen());
		Assert.Contains(panel + "Gold  " + SceneManager.Instance.GoldCoinEarned + "\n", Program.Screen());
	}

	// Wins the running stage with all three star missions done, as its finish line does.
	static void WinWithThreeStars()
	{
		StageInfo info = StageManager.Instance.GetStageInfo(SceneManager.Instance.GetCurrentStageID());
		foreach (StageInfo.StarMission m in info.listStarMission)
		{
			if (m.type == StageInfo.StarMission.Type.Score)
				SceneManager.Instance.AddScore(m.Count, ScoreSource.Award);
			if (m.type == StageInfo.StarMission.Type.Gold)
				SceneManager.Instance.AddGoldCoin(m.Count);
		}
		StageManager.Instance.EndStage(SceneManager.Instance.GetCurrentStageID(), true);
		TestSetup.WalkToResult();
		Program.Run("frames 100");
	}

	// A role unlocked and a weekly reward earned by earlier runs show first at a stage end.
	static void CloseWindowsBeforeTheResult()
	{
		Program.Run("frames 2");
		foreach (string queued in new[] { "UnlockRoleWindow", "WeeklyMissionAwardWindow/Ok" })
		{
			GameObject go = GameObject.Find("UIWindowMount/" + queued);
			if (go != null && go.activeInHierarchy)
				Program.Run("click UIWindowMount/" + queued);
		}
	}

	[Fact]
	public void AWonStageShowsItsStarsPaysItsPrizesOnceAndTheMapMarkerWalksOn()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		PlayerData.SetInt(StarMgr.Key_StageStar + 102, 1);
		PlayerData.SetInt(StarMgr.Key_StageStar + 103, 0);
		const string map = "UIWindowMount/Hlw3_StageSelectWindow/Map/";
		const string result = "UIWindowMount/Hlw3_NewResultWindow/Panel/ResultStages(Clone)/";
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Stage");
		Program.Run("click " + map + "Buttons/button3");
		Program.Run("click " + map + "Center/Start");
		TestSetup.ClosePackOffers();
		Program.Run("frames 30");
		int stone = ComponentMgr.Instance.stoneNum;
		WinWithThreeStars();
		string screen = Program.Screen();
		Assert.Contains(result + "Stars/Star3", screen);
		Assert.Contains(result + "Award/Stone  X3", screen);
		Assert.Equal(stone + 3, ComponentMgr.Instance.stoneNum);

		// On the map the prizes fly into the box and the marker walks on to the next stage.
		Program.Run("click " + result + "Map");
		Program.Run("frames 60");
		Assert.Contains(map + "Box/M0", Program.Screen());
		Vector3 marker = MapControl.Instance.guanqia.transform.FindChild("Button_notbake/DalvivoMap").localPosition;
		Vector3 next = MapControl.Instance.GetButtonPosByLevel(4);
		Assert.Equal(new Vector2(next.x, next.z), new Vector2(marker.x, marker.z));

		// A replay of the three-star stage pays no prize again.
		Program.Run("click " + map + "Buttons/button3");
		Program.Run("click " + map + "Center/Start");
		TestSetup.ClosePackOffers();
		Program.Run("frames 30");
		WinWithThreeStars();
		Assert.Contains(result + "Stars/Star3", Program.Screen());
		Assert.DoesNotContain(result + "Award", Program.Screen());
		Assert.Equal(stone + 3, ComponentMgr.Instance.stoneNum);
	}

	[Fact]
	public void AWonWoodStageShowsTheWoodItPays()
	{
		PlayerData.SetInt(StarMgr.Key_StageStar + 101, 0);
		StartStage(101);
		int wood = ComponentMgr.Instance.woodNum;
		WinWithThreeStars();
		Assert.True(ComponentMgr.Instance.woodNum > wood);
		Assert.Contains("ResultStages(Clone)/Award/Wood  X" + (ComponentMgr.Instance.woodNum - wood) + "\n", Program.Screen());
	}

	[Fact]
	public void ANewEndlessRecordOpensItsWindowAndAScoreMultiplierLightsTheRoulette()
	{
		StartStage(SysConfig.Instance.IdMap_EndlessStageIndex);
		UserInfo.SetEndlessScore(0);
		Program.Run("frames 60");
		StageManager.Instance.EndStage(SceneManager.Instance.GetCurrentStageID(), false);
		CloseWindowsBeforeTheResult();
		Assert.Contains("UIWindowMount/NewRecordWindow/Score  " + (int)SceneManager.Instance.StageScore_AfterBuff, Program.Screen());
		Program.Run("click UIWindowMount/NewRecordWindow/Continue");
		Program.Run("frames 2");
		Assert.Contains("Hlw3_NewResultWindow/Panel/ResultLimitless(Clone)", Program.Screen());

		// The next run starts with a score multiplier in stock: the roulette lights.
		PropManager.Instance.OnBuyProp(SysConfig.Instance.ExtraScorePropIndex, 1);
		UIWindowMount.ChangeWindow(UIWindowId.Home, null);
		StageManager.Instance.prepareStageIndex = SysConfig.Instance.IdMap_EndlessStageIndex;
		GameNodeMessage.Instance.Execute(GameNode.StartFighting);
		TestSetup.ClosePackOffers();
		Program.Run("frames 10");
		Assert.True(ExtraScore.Instance.CurrentStage > 0);
		Assert.Contains("ExtraScore(Clone)/Roulette/Part" + ExtraScore.Instance.CurrentStage + "/Back  [roulette_on]", Program.Screen());
	}

	[Fact]
	public void TwoTreasureBoxesOpenOneAfterTheOtherThenTheResultShows()
	{
		StartStage(102);
		// Two boxes picked up on the road are kept for the run's end.
		PropManager.Instance.OnEatProp(501);
		PropManager.Instance.OnEatProp(501);
		StageManager.Instance.EndStage(SceneManager.Instance.GetCurrentStageID(), false);
		CloseWindowsBeforeTheResult();
		const string tip = "UITipMount/BuyRandomItemTip/";
		for (int box = 0; box < 2; box++)
		{
			Program.Run("frames 20");
			Assert.Contains("UIWindowMount/TreasureWindow", Program.Screen());
			Program.Run("click " + tip + "OpenBox");
			Program.Run("frames 90");
			Assert.Contains(tip + "Continue  Continue", Program.Screen());
			Program.Run("click " + tip + "Continue");
			// A box's role card that completes its role shows the unlock first.
			if (Program.Screen().Contains("UITipMount/RoleUnlockTip/"))
				Program.Run("click UITipMount/RoleUnlockTip");
		}
		Program.Run("frames 2");
		Assert.DoesNotContain("TreasureWindow", Program.Screen());
		Assert.Contains("Hlw3_NewResultWindow/Panel/ResultStages(Clone)", Program.Screen());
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
		TestSetup.ClosePackOffers();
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

		// A coin counts once, or more while a double-coin prop the magnet pulled in lasts.
		int gold = SceneManager.Instance.GoldCoinEarned;
		PropManager.Instance.OnEatProp(2);
		Assert.Equal(gold + SceneManager.Instance.PropGoldTimes, SceneManager.Instance.GoldCoinEarned);
	}

	[Fact]
	public void TheRoleSkillClearsTheRoadAheadWhileItLasts()
	{
		StartStage(102);
		Program.Run("frames 20");
		SimDriving runner = SimDriving.Instance;
		SceneManager.Instance.AddEnergy((int)SceneManager.EnergyThreshold);
		runner.IgniteDefaultSkill(false, true);
		Assert.NotNull(runner.DalvivoSkillTimer);
		Assert.Equal(0f, SceneManager.Instance.Energy);

		// The skill knocks obstacles away, so the runner does not fall while it lasts.
		Program.Run("frames 200");
		Assert.False(runner.IsDead);
		Program.Run("frames 60");
		Assert.Null(runner.DalvivoSkillTimer);
	}

	[Fact]
	public void RoadPickupsOfTheNewPropsTakeTheirEffect()
	{
		StartStage(SysConfig.Instance.IdMap_EndlessStageIndex);
		PropInfo eaten = null;
		Action<PropInfo> onFly = p => eaten = p;
		PropManager.Instance.RegistEvent(Prop.Type.FlyTime, onFly);
		try
		{
			// Random spots got a prop from the table when their clip was laid.
			foreach (RoadClip clip in SceneGen.Instance.GetRoadClips())
				Assert.DoesNotContain(clip.GetComponentsInChildren<Prop>(), p => PropManager.Instance.getPoppInfo(p.propIndex) == null);

			// Nothing steers the runner here: a charge prop now and then takes it through the blocks,
			// until it picks up a flight and flies.
			for (int i = 0; i < 1500 && eaten == null; i++)
			{
				if (i % 200 == 0)
					PropManager.Instance.IgniteProp(108, 1);
				PlayerLoop.RunFrame();
			}
			Assert.NotNull(eaten);
			Assert.True(SimDriving.Instance.IsFlying());
		}
		finally
		{
			PropManager.Instance.RemoveEvent(Prop.Type.FlyTime, onFly);
		}
	}

	// With the endless run open (stage 105 won) and the day's trial used, a session's first run
	// lends a random role: it runs, and back Home the player's own role is current and Start runs.
	[Fact]
	public void TheRandomRoleRunsAndAfterItHomeGivesThePlayersOwnRoleBack()
	{
		StartStage(105);
		StageManager.Instance.EndStage(105, true);
		TestSetup.WalkToResult();
		PlayerData.SetString("ExperienceRole_Time", DateTime.Today.ToShortDateString());
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		SceneManager.Instance.playTimes = 0;
		uint own = CurPlayerData.Instance.curRoleUid;
		for (int run = 0; run < 2; run++)
		{
			Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Start");
			Program.Run("click UIWindowMount/Hlw3_NewPrepareWindow/Start");
			TestSetup.ClosePackOffers();
			Assert.True(SceneManager.IsInStage);
			Assert.Equal(run == 0, CurPlayerData.Instance.curRoleUid != own);
			Assert.Equal(CurPlayerData.Instance.avatarDataId.iRoleIndex, SimDriving.Instance.GetAvatar().m_data.roleInfo.roleIndex);
			TestSetup.EndRun();
			UIWindowMount.ChangeWindow(UIWindowId.Home, null);
			Program.Run("frames 1");
			Assert.Equal(own, CurPlayerData.Instance.curRoleUid);
		}
	}

	[Fact]
	public void AnEndlessRunMeetsTheNextBossAtItsDistanceAndBeatsIt()
	{
		RoleData killed = null;
		SceneManager.Instance.onBossKilled += r => killed = r;
		// On role 7, the only one a run may lend once roles 1-6 are owned.
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		for (int r = 1; r < 7; r++)
			RoleManager.Instance.OnAvatarPurchased(r);
		CurPlayerData.Instance.setCurPlayer(7);
		StartStage(SysConfig.Instance.IdMap_EndlessStageIndex);
		Assert.Equal(7, SimDriving.Instance.GetAvatar().m_data.roleInfo.roleIndex);
		BossManager bosses = BossManager.Instance;
		int next = bosses.nextBossid;
		try
		{
			// Nothing steers the runner here: a charge prop now and then takes it through the blocks.
			float forkAt = 0f;
			bool barShown = false, moved = false;
			int coins = 0;
			for (int i = 0; i < 4000 && killed == null; i++)
			{
				if (i % 200 == 0)
					PropManager.Instance.IgniteProp(108, 1);
				float z = SimDriving.Instance.transform.position.z;
				PlayerLoop.RunFrame();
				// The boss entrance moves the runner 38 ahead, where it runs on.
				moved |= SimDriving.Instance.transform.position.z - z > 37f;
				if (forkAt == 0f && SceneGen.Instance.nextBossConfig != null)
				{
					forkAt = SceneManager.Instance.Distance;
					coins = SceneManager.Instance.GoldCoinEarned;
				}
				if (!barShown && UIBossHp_New.Instance.bar.activeInHierarchy)
				{
					barShown = true;
					Assert.Contains("BossHp/Bar/Hp3", Program.Screen());
				}
			}
			// The fork comes at the first boss distance; its middle way leads to the boss the order names.
			int distance = SysConfig.Instance.BossDistanceConfig.listDistance[0];
			Assert.InRange(forkAt, distance, distance + 70f);
			BossConfig boss = Global.Instance.configList.configBossList.GetBossConfig(next);
			Assert.Same(boss, SceneGen.Instance.nextBossConfig);
			Assert.True(barShown && moved);
			Assert.NotNull(killed);
			Assert.Equal(boss.RoleIndex, killed.roleIndex);
			Assert.Equal(Math.Min(next + 1, Global.Instance.configList.configBossList.BossCount - 1), bosses.nextBossid);
			Assert.DoesNotContain("BossHp/Bar", Program.Screen());

			// Each hit threw gold at the runner; the beaten boss flees ahead, dropping its coins and gems.
			Program.Run("frames 45");
			Assert.True(SceneManager.Instance.GoldCoinEarned >= coins + 30);
			Assert.True(Boss.Instance.GetComponent<BossDeathEffect>().enabled);
			Assert.True(Boss.Instance.transform.position.z > SimDriving.Position.z);
		}
		finally
		{
			StageManager.Instance.EndStage(SceneManager.Instance.GetCurrentStageID(), false);
			CurPlayerData.Instance.curRoleUid = CurPlayerData.Instance.selectedUid;
		}
	}

	// Meets the nearest monster ahead with nothing in its lane up to it (no other obstacle, nor a
	// bomb or helper pickup that knocks it away first), with the swipe given (up jumps onto it, down
	// slides into it); the monster is beaten and the runner runs on.
	static void BeatMonster(string move)
	{
		SimDriving runner = SimDriving.Instance;
		SmallMonster monster = null;
		for (int i = 0; i < 300 && monster == null; i++)
		{
			Program.Run("frames 1");
			Component[] road = SceneGen.Instance.GetRoadClips().SelectMany(c => c.GetComponentsInChildren<Obstacle>().Cast<Component>()
				.Concat(c.GetComponentsInChildren<Prop>().Where(p => p.propIndex == 109 || p.propIndex == 110))).ToArray();
			monster = road.OfType<SmallMonster>().Where(m => m.transform.position.z > SimDriving.Position.z + 5f
				&& !road.Any(o => o != m && Mathf.Abs(o.transform.position.x - m.transform.position.x) < 2f && o.transform.position.z > SimDriving.Position.z - 1f && o.transform.position.z <= m.transform.position.z))
				.OrderBy(m => m.transform.position.z).FirstOrDefault();
		}
		while (runner.GetCurrentLane() != Array.FindIndex(SceneGen.listLane, l => l.x == monster.transform.position.x))
			Program.Run(monster.transform.position.x < SimDriving.Position.x ? "swipe left" : "swipe right");
		while (monster.transform.position.z - SimDriving.Position.z > 4f)
			Program.Run("frames 1");
		Program.Run("swipe " + move);
		Program.Run("frames 20");
		Assert.True(monster == null);
		Assert.False(runner.IsDead);
	}

	[Fact]
	public void MonstersOnTheRoadAreBeatenInAJumpOrASlideAndCountForScoreMissionTwo()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		ScoreMissionManager.MissionProgress progress = ScoreMissionManager.Instance.currentMission;
		while (progress.CurrentScoreMission.ID < 2)
		{
			foreach (IScoreTaskRecord task in progress.taskList)
				StatisticTrigger.Instance.Trigger(task.taskInfo.TaskType, task.taskInfo.ExtraParam, task.taskInfo.FinishCount);
			ScoreMissionSystem.Instance.CheckMissionFinish();
		}
		StartStage(102);
		IScoreTaskRecord beaten = ScoreMissionManager.Instance.currentMission.taskList.Single(t => t.taskInfo.ID == 6);
		int before = beaten.GetTaskProgerss();
		MissionStatistic kills = new MissionStatistic();
		kills.RegistStatisticType(StatisticType.TotalJumpKillMonster);
		kills.RegistStatisticType(StatisticType.TotalDownKillMonster);
		kills.RegistStatisticType(StatisticType.TotalKillMonsters);
		StatisticTrigger.Instance.Regist(kills);
		BeatMonster("up");
		BeatMonster("down");
		Assert.Equal(1, kills.GetStatisticNum(StatisticType.TotalJumpKillMonster));
		Assert.Equal(1, kills.GetStatisticNum(StatisticType.TotalDownKillMonster));

		// The run's count of monsters beaten (those knocked away included) is the task's best.
		TestSetup.EndRun();
		StatisticTrigger.Instance.Remove(kills);
		int best = Math.Min(Math.Max(before, kills.GetStatisticNum(StatisticType.TotalKillMonsters)), 30);
		Assert.Equal(best, beaten.GetTaskProgerss());
		UIWindowMount.ChangeWindow(UIWindowId.Mission, Params.Factory.Create((int)MissionTag.Score));
		Program.Run("frames 1");
		Assert.Contains("Task6/Desc  Monsters beaten in one run", Program.Screen());
		Assert.Contains("Task6/Progress  " + best + "/30", Program.Screen());
	}
}
