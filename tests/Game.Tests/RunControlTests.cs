using System;
using UnityEngine;
using Xunit;

// Control of a run: steering by swipes, the run on the role chosen in Prepare, the
// skill button and the skill-charge dialog.
public class RunControlTests : IDisposable
{
	const string Prepare = "UIWindowMount/Hlw3_NewPrepareWindow/";

	readonly GameServerStandIn server = GameServerStandIn.Start(SocketDriver.Port);

	public void Dispose()
	{
		TestSetup.EndRun();
		TestSetup.Stop(server);
	}


	// The nearest obstacle up to 10 m ahead in the lane at x; null when the lane is free.
	static Obstacle BlockAhead(float x)
	{
		foreach (RoadClip clip in SceneGen.Instance.GetRoadClips())
			foreach (Obstacle ob in clip.GetComponentsInChildren<Obstacle>())
			{
				float dz = ob.transform.position.z - SimDriving.Position.z;
				if (Mathf.Abs(ob.transform.position.x - x) < 2f && dz > 0f && dz < 10f)
					return ob;
			}
		return null;
	}

	// Runs a frame, first swiping to a free lane when the runner's lane is blocked ahead; true
	// when it swiped.
	static bool RunDodging(SimDriving runner)
	{
		int lane = runner.GetCurrentLane();
		bool blocked = BlockAhead(SceneGen.listLane[lane].x) != null;
		if (blocked)
		{
			bool leftFree = lane > 0 && BlockAhead(SceneGen.listLane[lane - 1].x) == null;
			Program.Run(leftFree ? "swipe left" : "swipe right");
			Assert.NotEqual(lane, runner.GetCurrentLane());
		}
		Program.Run("frames 1");
		return blocked;
	}

	[Fact]
	public void SwipesSteerTheRunnerOffBlockedLanesToTheFinish()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		StageManager.Instance.prepareStageIndex = 101;
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Start");
		Program.Run("frames 2");
		Program.Run("click " + Prepare + "Start");
		TestSetup.ClosePackOffers();
		Assert.Equal(101, SceneManager.Instance.GetCurrentStageID());
		SimDriving runner = SimDriving.Instance;
		Program.Run("frames 60");
		// The training stage starts at once, with its energy gauge and skill button.
		Assert.Contains("SkillProgress(Clone)/Prop/Num", Program.Screen());

		// Held by a scripted move, the runner does not steer.
		runner.SetControllable(false);
		Program.Run("swipe left");
		Assert.Equal(1, runner.GetCurrentLane());
		runner.SetControllable(true);

		// To the left lane, where the blocks of the straight road stand, a lane at a time once it is
		// free; a row of monsters across the lanes is dodged.
		while (runner.GetCurrentLane() > 0)
			if (BlockAhead(SceneGen.listLane[runner.GetCurrentLane() - 1].x) == null)
				Program.Run("swipe left");
			else
				RunDodging(runner);
		Assert.Equal(0, runner.GetCurrentLane());
		int dodged = 0;
		for (int i = 0; i < 3000 && SceneManager.IsInStage; i++)
		{
			if (RunDodging(runner))
				dodged++;
			Assert.False(runner.IsDead);
		}
		Assert.True(dodged > 0);
		Assert.True(StageManager.Instance.HasPassedStage(101));

		// The win unlocks role 5 on the map, which makes it current; stage 2 runs on it.
		UIWindowMount.ChangeWindow(UIWindowId.Home, null);
		Program.Run("frames 2");
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Stage");
		Assert.Equal(5, CurPlayerData.Instance.avatarDataId.iRoleIndex);
		Program.Run("click UIWindowMount/Hlw3_StageSelectWindow/Map/Buttons/button2");
		Program.Run("click UIWindowMount/Hlw3_StageSelectWindow/Map/Center/Start");
		TestSetup.ClosePackOffers();
		Program.Run("frames 90");
		Assert.Equal(102, SceneManager.Instance.GetCurrentStageID());
		Assert.Equal(5, SimDriving.Instance.GetAvatar().m_data.roleInfo.roleIndex);
		Assert.True(SceneManager.Instance.Distance > 10f);

		// Up jumps and comes down again; down in the air lands at once.
		Program.Run("swipe up");
		Program.Run("frames 5");
		Assert.True(SimDriving.Instance.transform.position.y > 1f);
		Program.Run("swipe down");
		Assert.Equal(0f, SimDriving.Instance.transform.position.y);
	}

	// Home's Start, a tap on the role at that place of Prepare's row, Prepare's Start.
	static void RunWithRole(int slot, int roleIndex)
	{
		StageManager.Instance.prepareStageIndex = 102;
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Start");
		Program.Run("frames 2");
		Program.Run("click " + Prepare + "Role/Sprite" + slot);
		TestSetup.RunUntil(() => CurPlayerData.Instance.avatarDataId.iRoleIndex == roleIndex);
		Program.Run("frames 15");
		Program.Run("click " + Prepare + "Start");
		TestSetup.ClosePackOffers();
		Program.Run("frames 90");
	}

	[Fact]
	public void ARoleTappedInPrepareIsTheOneThatRuns()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		RoleManager.Instance.OnAvatarPurchased(2);
		RunWithRole(0, 1);
		Assert.Equal(1, SimDriving.Instance.GetAvatar().m_data.roleInfo.roleIndex);
		StageManager.Instance.EndStage(102, false);
		UIWindowMount.ChangeWindow(UIWindowId.Home, null);
		Program.Run("frames 2");

		RunWithRole(1, 2);
		Assert.True(SceneManager.IsInStage);
		Assert.Equal(2, SimDriving.Instance.GetAvatar().m_data.roleInfo.roleIndex);
		Assert.True(SceneManager.Instance.Distance > 10f);
		Assert.Equal(0f, SimDriving.Instance.transform.position.x);
	}

	// Blocks in the runner's lane are jumped from 5 m off, a low one (2 m) first: the jump clears it.
	// A high one (4 m, the bridge's) is not cleared: the runner falls on it, or it is knocked away. A
	// monster, met in the jump, is beaten.
	[Fact]
	public void AJumpClearsALowBlockWhileAHighOneStillNeedsALaneChange()
	{
		StartStage(1000);
		SimDriving runner = SimDriving.Instance;
		bool lowCleared = false;
		for (int i = 0; i < 9000; i++)
		{
			Obstacle ob = BlockAhead(runner.transform.position.x);
			bool high = ob && !(ob is SmallMonster) && ob.GetComponent<BoxCollider>().size.y > runner.jumpHeight;
			if (!ob || high && !lowCleared)
			{
				RunDodging(runner);
				continue;
			}
			while (ob && ob.transform.position.z - SimDriving.Position.z > 5f)
				Program.Run("frames 1");
			Program.Run("swipe up");
			while (ob && ob.transform.position.z > SimDriving.Position.z && !runner.IsDead)
				Program.Run("frames 1");
			if (high)
			{
				Assert.True(runner.IsDead || !ob);
				return;
			}
			Assert.False(runner.IsDead);
			lowCleared |= ob;
		}
		Assert.Fail("no high block met");
	}

	const string SkillButton = "UIWindowMount/Hlw3_UIRunnerWindow/Skill/SkillProgress(Clone)/Prop";

	static void StartStage(int stageIndex)
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		CurPlayerData.Instance.setCurPlayer(1);
		StageManager.Instance.prepareStageIndex = stageIndex;
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Start");
		Program.Run("frames 2");
		Program.Run("click " + Prepare + "Start");
		TestSetup.ClosePackOffers();
		Program.Run("frames 60");
	}

	[Fact]
	public void AtFullEnergyTheSkillButtonFiresTheRolesSkillWhichClearsTheRoadAhead()
	{
		StartStage(102);
		// The HUD's score mission reads in words.
		Assert.Matches(@"TaskProc/Proc2  \d+/\d+ score\r?\n", Program.Screen());
		SimDriving runner = SimDriving.Instance;
		Assert.Equal(1, runner.GetAvatar().m_data.roleInfo.roleIndex);
		// An obstacle 20-30 m ahead, which the runner is far from reaching.
		Obstacle ahead = null;
		for (int i = 0; i < 600 && ahead == null; i++)
		{
			RunDodging(runner);
			foreach (RoadClip clip in SceneGen.Instance.GetRoadClips())
				foreach (Obstacle ob in clip.GetComponentsInChildren<Obstacle>())
					if (ob.transform.position.z - SimDriving.Position.z > 20f && ob.transform.position.z - SimDriving.Position.z < 30f)
						ahead = ob;
		}
		Assert.NotNull(ahead);
		float z = ahead.transform.position.z;
		SceneManager.Instance.AddEnergy((int)SceneManager.EnergyThreshold);
		Program.Run("frames 1");
		Assert.Contains("SkillProgress(Clone)/Prop/Active", Program.Screen());

		Program.Run("click " + SkillButton);
		Assert.Equal(0f, SceneManager.Instance.Energy);
		for (int i = 0; i < 90 && ahead != null; i++)
			Program.Run("frames 1");
		Assert.NotNull(runner.DalvivoSkillTimer);
		Assert.True(ahead == null);
		Assert.True(SimDriving.Position.z < z);

		// The skill's object goes when the skill is over.
		Program.Run("frames 240");
		Assert.Null(runner.DalvivoSkillTimer);
		Assert.Null(runner.GetComponentInChildren<DawaSkillGuo>());
	}

	[Fact]
	public void WithNoChargeTheSkillButtonOffersOneForGemsWhichFiresTheSkill()
	{
		// A player who holds no skill charge (earlier tests' boxes may have given some).
		PropManager.Instance.OnBuyProp(301, -PropManager.Instance.getPropNum(301));
		StartStage(102);
		JewelMgr.Instance.AddJewel(10);
		int jewels = JewelMgr.Instance.jewel;
		Assert.Equal(0, PropManager.Instance.getPropNum(301));
		Program.Run("click " + SkillButton);
		Assert.Contains("BuySkillCustomableDlg/Num  0", Program.Screen());
		Program.Run("click UIDlgMount/BuySkillCustomableDlg/Buy");
		Assert.Contains("BuySkillCustomableDlg/Num  1", Program.Screen());
		Assert.Equal(jewels - 2, JewelMgr.Instance.jewel);
		Program.Run("click UIDlgMount/BuySkillCustomableDlg/Close");
		Assert.DoesNotContain("BuySkillCustomableDlg", Program.Screen());

		Assert.Contains("SkillProgress(Clone)/Prop/Num  1", Program.Screen());
		Program.Run("click " + SkillButton);
		Assert.True(SimDriving.Instance.IsIgnitingSkill);
		Assert.Equal(0, PropManager.Instance.getPropNum(301));
		Program.Run("frames 20");
		Assert.NotNull(SimDriving.Instance.DalvivoSkillTimer);
	}

	[Fact]
	public void AfterTheEndlessTrainingTheSkillViewCountsTheChargesLeftAndCoversThemWhileTheSkillLasts()
	{
		// The first endless run is its training; the counter shows from the next run on.
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		StageManager.Instance.prepareStageIndex = SysConfig.Instance.IdMap_EndlessStageIndex;
		GameNodeMessage.Instance.Execute(GameNode.StartFighting);
		TestSetup.ClosePackOffers();
		TestSetup.EndRun();
		PropManager.Instance.OnBuyProp(301, 2 - PropManager.Instance.getPropNum(301));
		StartStage(102);
		const string counter = "UIWindowMount/Hlw3_UIRunnerWindow/Skill/SkillProgress(Clone)/Consum/";
		Assert.Contains(counter + "Num  2", Program.Screen());
		Program.Run("click " + SkillButton);
		Program.Run("frames 20");
		Assert.Contains(counter + "Num  1", Program.Screen());
		Assert.Contains(counter + "CD/Cover  [skill_cd]", Program.Screen());
		Program.Run("frames 240");
		Assert.DoesNotContain(counter + "CD/Cover", Program.Screen());
	}
}
