using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The stage map and the AI battle, from Home's buttons.
public class MapBattleTests : IDisposable
{
	readonly GameServerStandIn server = GameServerStandIn.Start(SocketDriver.Port);

	public void Dispose()
	{
		Global.Instance.fightAgainst = false;
		server.Dispose();
	}

	static void Home()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
	}

	[Fact]
	public void StageMapOpensAStageAndBuildsTheBridgeFromMaterials()
	{
		Home();
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Stage");
		const string map = "UIWindowMount/Hlw3_StageSelectWindow/Map/";
		Assert.Contains(map + "Buttons/button20", Program.Screen());
		Program.Run("click " + map + "Buttons/button1");
		Assert.Contains(map + "Center/Start", Program.Screen());
		Assert.Equal(101, StageManager.Instance.prepareStageIndex);

		// A bridge piece takes its recipe's materials, then is saved and announced.
		int built = StageManager.Instance.BuildBridge;
		ComponentMgr mgr = ComponentMgr.Instance;
		foreach (ComponentMgr.ComponentType t in new[] { ComponentMgr.ComponentType.Wood, ComponentMgr.ComponentType.Iron, ComponentMgr.ComponentType.Stone, ComponentMgr.ComponentType.Rope })
			mgr.AddComponent(t, 60);
		int wood = mgr.woodNum;
		Program.Run("click " + map + "BuildBridge");
		Program.Run("frames 70");
		if (built < 11)
		{
			Assert.Equal(built + 1, StageManager.Instance.BuildBridge);
			Assert.Equal(wood - mgr.GetMixInfo(7, built + 1).listMixComponent[0].Count, mgr.woodNum);
			Assert.Contains("ForgeHint(Clone)/Text  Bridge piece " + (built + 1) + " of 11 built", Program.Screen());
		}

		// The bridge progress dialog lists the 11 pieces; the box drops on a tap; Home is a tap away.
		Program.Run("click " + map + "BridgeProgress");
		Program.Run("frames 2");
		Assert.Contains("UIDlgMount/BridgeInfoDlg/Content/Scroll/Item(Clone)#11/Pro  Bridge piece 11", Program.Screen());
		Program.Run("click UIDlgMount/BridgeInfoDlg/Close");
		Program.Run("frames 2");
		Assert.DoesNotContain("BridgeInfoDlg", Program.Screen());
		Program.Run("click " + map + "Center/Close");
		Program.Run("click " + map + "Box");
		Program.Run("frames 10");
		Assert.Equal(GameObject.Find(map + "Box").GetComponent<Hlw3_ActDown>().posEnd, GameObject.Find(map + "Box").transform.localPosition);
		Program.Run("click " + map + "BackCenter/Back");
		Assert.Contains("UIWindowMount/Hlw3_UIMainWindow/Title", Program.Screen());
	}


	[Fact]
	public void TheBridgeGuideRunsFromItsButtonThroughABuiltPiece()
	{
		Home();
		// Stage 4 has a star and the first bridge piece's materials are there: the map offers the guide.
		PlayerData.SetInt(StarMgr.Key_StageStar + 104, 1);
		foreach (ComponentMgr.ComponentType t in new[] { ComponentMgr.ComponentType.Wood, ComponentMgr.ComponentType.Iron, ComponentMgr.ComponentType.Stone, ComponentMgr.ComponentType.Rope })
			ComponentMgr.Instance.AddComponent(t, 60);
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Stage");
		const string map = "UIWindowMount/Hlw3_StageSelectWindow/Map/";
		Program.Run("click " + map + "GuideBridge/Known");
		Program.Run("frames 1");
		Assert.Equal(GuideId.Bridge, GuideMgr.Instance.curGuideId);
		Program.Run("click " + map + "BuildBridge");
		Program.Run("frames 70");
		Program.Run("click " + map + "GuideKnown/Known");
		Program.Run("frames 1");
		Assert.True(GuideMgr.Instance.isGuideFinish(GuideId.Bridge));
		Assert.Equal(GuideId.None, GuideMgr.Instance.curGuideId);
	}

	[Fact]
	public void BattleMatchPaysItsEntryFindsARivalAndStartsTheFight()
	{
		Home();
		Global.Instance.fightAgainst = false;
		GoldMgr.Instance.AddCoins(1000);
		int coins = GoldMgr.Instance.coin;
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Battle");
		Program.Run("click UIWindowMount/Hlw3_UIBattleWindow/Gold/Match");
		Assert.Equal(coins - 1000, GoldMgr.Instance.coin);
		Assert.Contains("Match(Clone)/Title  Gold match (1000 gold)", Program.Screen());

		// The rival found is the seventh role, the silhouette shown last.
		SubBattleMatch match = UnityEngine.Object.FindObjectOfType<SubBattleMatch>();
		System.Reflection.BindingFlags field = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		typeof(SubBattleMatch).GetField("roleIdx", field).SetValue(match, 7);
		typeof(SubBattleMatch).GetField("changeRoleTimeMax", field).SetValue(match, int.MaxValue);

		// The rival shows within 30 s, then both loading bars fill and the fight stage starts.
		for (int i = 0; i < 3000 && !Global.Instance.fightAgainst; i++)
			PlayerLoop.RunFrame();
		Assert.True(Global.Instance.fightAgainst);
		Assert.Equal(SysConfig.Instance.IdMap_FightAgainstStageIndex, StageManager.Instance.prepareStageIndex);
		Assert.NotEqual(string.Empty, AIInfo.curAIInfo.ButtleAIName);

		// The rival races ahead on the road and both lose health as the fight goes on.
		Program.Run("frames 30");
		AvatarAI rival = AvatarAI.Instance;
		Assert.NotNull(rival);
		float z = AvatarAI.Position.z, hp = rival.Hp_AI;
		Program.Run("frames 60");
		Assert.True(AvatarAI.Position.z > z + 20f);
		Assert.True(rival.Hp_AI < hp);
		Assert.Contains("MiniMap/AI/Score  " + rival.DistanceScore, Program.Screen());
		Assert.Contains("MiniMap/AI/HpText  " + rival.Hp_AI, Program.Screen());
		Assert.Contains("MiniMap/AI/Icon  [wanjia2_7]", Program.Screen());
		Program.Run("click AvatarAI(Clone)/MiniMap");
		Assert.Contains("MiniMap/Map  [minimap]", Program.Screen());

		// The rival has not fallen by the end and the player scored more: the result waits, to be told
		// later in the battle window.
		AIInfo.lastAIInfo.BattleResultStateLast = LastAIInfo.WaitResultState.None;
		AIInfo.curAIInfo.Hp_AI = AIInfo.MaxHp;
		AIInfo.curAIInfo.AIScore = 0;
		StageManager.Instance.EndStage(SceneManager.Instance.GetCurrentStageID(), true);
		Program.Run("frames 30");
		const string result = "UIWindowMount/Hlw3_NewResultWindow/Panel/ResultFightAgainst(Clone)/W/";
		Assert.Contains(result + "Hint", Program.Screen());
		Assert.Equal(LastAIInfo.WaitResultState.WaitTime, AIInfo.lastAIInfo.BattleResultStateLast);
		Assert.Equal(coins - 1000, GoldMgr.Instance.coin);
		Program.Run("click " + result + "Continue");
		Program.Run("frames 2");
		Assert.Contains("UIWindowMount/Hlw3_UIBattleWindow/Gold/Match", Program.Screen());
		Program.Run("click UIWindowMount/Hlw3_UIBattleWindow/Back");
		Assert.Contains("UIWindowMount/Hlw3_UIMainWindow/Title", Program.Screen());

		// Home's Start then runs a stage of the map or the endless run, not the fight again.
		CurPlayerData.Instance.curRoleUid = RoleManager.ToUid(1);
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Start");
		Program.Run("click UIWindowMount/Hlw3_NewPrepareWindow/Start");
		TestSetup.ClosePackOffers();
		Assert.True(SceneManager.IsInStage);
		Assert.NotEqual(StageManager.StageType.fightAgainst, SceneManager.Instance.GetCurrentStageType());
		TestSetup.EndRun();
	}

	[Fact]
	public void AFightLostOrWonLeavesNoRivalRunning()
	{
		Home();
		foreach (bool won in new[] { false, true })
		{
			GoldMgr.Instance.AddCoins(1000);
			// A road where the player meets a second rival start before anything stops the run.
			UnityEngine.Random.InitState(5);
			Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Battle");
			Program.Run("click UIWindowMount/Hlw3_UIBattleWindow/Gold/Match");
			TestSetup.RunUntil(() => Global.Instance.fightAgainst);
			Program.Run("frames 10");
			float next = UnityEngine.Object.FindObjectsOfType<AvatarAIGenerator>().Min(g => g.transform.position.z);
			TestSetup.RunUntil(() => SimDriving.Instance.PosZ > next - 7);

			// There the player's health runs out, or the rival's with the player ahead: the fight
			// ends and no rival starts behind the result.
			if (won)
			{
				AvatarAI.Instance.Hp_AI = 0;
				SceneManager.Instance.AddScore(100000, ScoreSource.Award);
			}
			else
				AvatarAI.Instance.Hp_Player = 0;
			Program.Run("frames 60");
			Assert.False(SceneManager.IsInStage);
			TestSetup.WalkToResult();
			Program.Run("frames 30");
			Assert.Null(AvatarAI.Instance);
			Assert.DoesNotContain("MiniMap", Program.Screen());
			foreach (string result in new[] { "W", "F", "S" })
				Program.Run("click UIWindowMount/Hlw3_NewResultWindow/Panel/ResultFightAgainst(Clone)/" + result + "/Continue");
			Program.Run("click UIWindowMount/Hlw3_UIBattleWindow/Back");
		}
	}

	[Fact]
	public void EachMaterialsBonusLevelRunsAStageThatGivesIt()
	{
		Home();
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Stage");
		// The four levels open, as won stages open them.
		for (int level = 1; level <= 4; level++)
			MapControl.Instance.guanqia.GetComponent<GameLevel>().UnlockGameLevel(level, false);
		const string mix = "UIWindowMount/Hlw3_StageSelectWindow/Map/CollectHint/Mix/";
		for (int i = 0; i < 4; i++)
		{
			// As Build bridge does without the materials: the hint to collect them, with the bonus
			// levels of wood, iron, stone and rope.
			MapInstance.Instance.PlayHintToCollect();
			Assert.Contains(mix + "Level" + i + "  Bonus level " + (i + 1), Program.Screen());
			Program.Run("click " + mix + i);
			Assert.Contains(StageManager.Instance.GetStageInfo(StageManager.Instance.prepareStageIndex).listStarPrizes, p => p.prizesType == (ComponentMgr.ComponentType)(i + 1));
		}
	}

	[Fact]
	public void PendingBattleResultPaysOnceWhenTheBattleWindowOpens()
	{
		Home();
		LastAIInfo last = AIInfo.lastAIInfo;
		// The waiting duel is judged by its own rival's health, not the next match's.
		AIInfo.curAIInfo.Reset();
		last.Hp_AI = 0;
		last.AIScore = 1000;
		last.IsGoldPlace = false;
		last.PlayerScore = 100;
		last.ButtleGoldCollect = 30;
		last.BattleGoldCount = 4000;
		last.BattleJewlCount = 2;
		last.BattleResultStateLast = LastAIInfo.WaitResultState.WaitShow;
		int coins = GoldMgr.Instance.coin, jewels = JewelMgr.Instance.jewel, wins = StageManager.Instance.BattleJewelSuccessCount;
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Battle");
		Program.Run("frames 2");
		Assert.Contains("ResultLast(Clone)/S/Gold  4030", Program.Screen());
		Assert.Equal(coins + 4030, GoldMgr.Instance.coin);
		Assert.Equal(jewels + 2, JewelMgr.Instance.jewel);
		Assert.Equal(wins + 1, StageManager.Instance.BattleJewelSuccessCount);
		Assert.Equal(LastAIInfo.WaitResultState.None, last.BattleResultStateLast);
		Assert.DoesNotContain("Hlw3_UIBattleWindow/Gold/Match", Program.Screen());
		Program.Run("click UIWindowMount/Hlw3_UIBattleWindow/ResultLast(Clone)/S/Continue");
		Assert.DoesNotContain("ResultLast(Clone)", Program.Screen());
		Assert.Contains("Hlw3_UIBattleWindow/Gold/Match", Program.Screen());
	}
}
