using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Home, roles and equipment, from Home's buttons through the prepare window and
// the player-info dialog.
public class RolesTests : IDisposable
{
	const string Prepare = "UIWindowMount/Hlw3_NewPrepareWindow/";

	readonly GameServerStandIn server = GameServerStandIn.Start(SocketDriver.Port);

	public void Dispose()
	{
		TestSetup.Stop(server);
	}

	static void Home()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
	}

	/// <summary>
	/// Opens the prepare window from Home's Start and gives it two frames.
	/// </summary>
	static void OpenPrepare()
	{
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Start");
		Program.Run("frames 2");
	}

	[Fact]
	public void TappingARoleInTheRowMakesItCurrentAndSavesAnOwnedOne()
	{
		Home();
		// Owning role 2 lets the Right tap below move to a role that is saved as current.
		RoleManager.Instance.OnAvatarPurchased(2);
		OpenPrepare();
		Program.Run("click " + Prepare + "Role/Sprite0");
		// Each tap is followed by waiting until the role index changes.
		TestSetup.RunUntil(() => CurPlayerData.Instance.avatarDataId.iRoleIndex == 1);
		Program.Run("frames 15");
		Program.Run("click " + Prepare + "Role/Right");
		TestSetup.RunUntil(() => CurPlayerData.Instance.avatarDataId.iRoleIndex == 2);
		Assert.Equal(2, PlayerData.GetInt("Key_CurRoleIndex"));
		Assert.Equal(RoleManager.ToUid(2), CurPlayerData.Instance.selectedUid);
		Assert.True(CurPlayerData.Instance.avatar.gameObject.activeSelf);
	}

	[Fact]
	public void CollectingARolesCardsShowsProgressThenUnlocksItWithATip()
	{
		Home();
		// Treasure boxes from the store until one holds a card of role 4.
		JewelMgr.Instance.AddJewel(900);
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Store");
		Program.Run("click UIWindowMount/Hlw3_UIStoreWindow/StoreTab");
		// Up to 300 purchases of shop item 4, stopping as soon as a card 601 of role 4 is held.
		for (int i = 0; i < 300 && RoleCollectSystem.Instance.GetCardCount(601) == 0; i++)
			Program.Run("click UIWindowMount/Hlw3_UIStoreWindow/DinDin_StoreContent(Clone)/Scroll/ShopItem(Clone)#4/Buy");
		Program.Run("click UIWindowMount/Hlw3_UIStoreWindow/Back");
		OpenPrepare();
		Program.Run("click " + Prepare + "Role/Sprite3");
		// Role 4 takes three cards, so one card shows 1/3.
		TestSetup.RunUntil(() => Program.Screen().Contains("Unlock/Card/Proc  1/3"));

		// Two more cards reach 3 of 3, which unlocks role 4, makes it current and shows the tip.
		RoleCollectSystem.Instance.OnCollectItem(601, 2);
		Program.Run("frames 2");
		string screen = Program.Screen();
		Assert.True(RoleManager.Instance.IsAvatarPurchased(RoleManager.ToUid(4)));
		Assert.Equal(4, CurPlayerData.Instance.avatarDataId.iRoleIndex);
		Assert.Contains("RoleUnlockTip/Name  成功解锁四娃", screen);
		Assert.DoesNotContain("Unlock/Card", screen);
	}

	// 50 of each material, then Prepare's Forge tab; the wood held before forging.
	static int OpenForgeWithMaterials(ComponentMgr parts)
	{
		foreach (ComponentMgr.ComponentType t in new[] { ComponentMgr.ComponentType.Wood, ComponentMgr.ComponentType.Iron, ComponentMgr.ComponentType.Stone, ComponentMgr.ComponentType.Rope })
			parts.AddComponent(t, 50);
		int wood = parts.woodNum;
		OpenPrepare();
		Program.Run("click " + Prepare + "TabForge");
		Program.Run("frames 2");
		return wood;
	}

	[Fact]
	public void ForgingTheLastRocketPartSpendsMaterialsAndGivesTheCar()
	{
		Home();
		ComponentMgr parts = ComponentMgr.Instance;
		// Adding 3 minus the current level sets the rocket to level 3, one short of its last part.
		parts.AddComponentCarLevel(ComponentMgr.ComponentCarType.CarRocket, 3 - parts.carRocketLevel);
		int wood = OpenForgeWithMaterials(parts);
		Program.Run("click " + Prepare + "Forge/Rocket/Start");
		Assert.Equal(4, parts.carRocketLevel);
		// The last part costs 40 wood.
		Assert.Equal(wood - 40, parts.woodNum);
		TestSetup.RunUntil(() => Program.Screen().Contains("Forge/Rocket/ToCar"));
		Assert.Equal(4, PlayerData.GetInt("keyCar_Roctet"));
		// The finished rocket saves level 4 and grants car 2.
		Assert.True(CarManager.Instance.isOwnCar(2, 1));
	}

	[Fact]
	public void ForgingFromLevelZeroRaisesTheFirstTurtlePart()
	{
		Home();
		ComponentMgr parts = ComponentMgr.Instance;
		// Adding the negative current level resets the turtle to 0.
		parts.AddComponentCarLevel(ComponentMgr.ComponentCarType.CarPet, -parts.carPetLevel);
		int wood = OpenForgeWithMaterials(parts);
		Program.Run("click " + Prepare + "Forge/Turtle/Start");
		// The first part costs 12 wood.
		Assert.Equal(wood - 12, parts.woodNum);
		Assert.Equal(1, parts.carPetLevel);
		Assert.Equal(1, PlayerData.GetInt("keyCar_Pet"));
	}

	// A role's skill starts at level 1: the first upgrade shows level 2's value and price, and a
	// run gets level 2.
	[Fact]
	public void UpgradingASkillChargesCoinsAndRaisesItsLevel()
	{
		Home();
		CurPlayerData.Instance.setCurPlayer(1);
		// 500 coins pay the first upgrade exactly.
		PlayerData.SetInt("GoldCoin", 500);
		OpenPrepare();
		Program.Run("click " + Prepare + "Skill");
		Program.Run("frames 2");
		Assert.Contains("Row0/Value  +5%", Program.Screen());
		// Clearing the recorded analytics events leaves only this upgrade's event to count.
		Umeng.GA.GA.Recorded.Clear();
		Program.Run("click UIDlgMount/RoleSkillDlg/Row0/LevUp");
		Assert.Equal(0, GoldMgr.Instance.coin);
		Assert.Contains("Row0/Value  +10%", Program.Screen());
		Assert.Contains("Row0/Price/Label  1000", Program.Screen());
		// Skill value 10 matches the +10% shown for level 2.
		Assert.Equal(10, SkillManager.Instance.SpecialAttackSkillInfo[0].Value);
		Assert.Equal(1, Umeng.GA.GA.Recorded.Count(r => r.StartsWith("Event RoleSkillLevUp")));

		// With 0 coins left, a second tap leaves the skill at level 2.
		Program.Run("click UIDlgMount/RoleSkillDlg/Row0/LevUp");
		Assert.Equal(2, SkillManager.Instance.GetRoleSkillLevel(RoleManager.ToUid(1), 101));
	}

	[Fact]
	public void AccessoriesAreAddedOncePerRoleAndSurviveAReload()
	{
		Home();
		List<int> changed = new List<int>();
		AccessoryManager.Instance.eventDict.RegistEvent(AccessoryManager.EventCode.ChangeAcc, changed.AddRange);
		// A repeated add of accessory 2 and an add of 999 leave only 2 stored for role 3, still
		// there after LoadAccStatus, while the listener collects [2, 2].
		AccessoryManager.Instance.addAcc(3, 2);
		AccessoryManager.Instance.addAcc(3, 2);
		AccessoryManager.Instance.addAcc(3, 999);
		AccessoryManager.Instance.LoadAccStatus();
		Assert.Equal(new[] { 2 }, AccessoryManager.Instance.dicAcc[3]);
		Assert.Equal(new[] { 2, 2 }, changed);
		// Removing the listener keeps it off the shared AccessoryManager for later tests.
		AccessoryManager.Instance.eventDict.RemoveEvent(AccessoryManager.EventCode.ChangeAcc, changed.AddRange);
	}

	[Fact]
	public void PlayerInfoChoosesAHeadAndAboutShowsTheVersionTillClosed()
	{
		Home();
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/OwnInfo");
		Program.Run("frames 2");
		Program.Run("click UIDlgMount/UIOwnInfoDlg/Heads/Head5");
		Assert.Equal("head_5", UserInfo.AvatarHead);
		Assert.Equal("head_5", PlayerData.GetString("UserInfo_AvatarHead"));
		Assert.Contains("UIOwnInfoDlg/Head  [head_5]", Program.Screen());
		Program.Run("click UIDlgMount/UIOwnInfoDlg/Close");
		Assert.DoesNotContain("UIOwnInfoDlg", Program.Screen());
		// After ten frames the main window shows the new head too.
		Program.Run("frames 10");
		Assert.Contains("Hlw3_UIMainWindow/OwnInfo/Head  [head_5]", Program.Screen());

		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/About");
		Program.Run("frames 1");
		Assert.Contains("AboutDlg/Normal/Version  v", Program.Screen());
		Program.Run("click UIDlgMount/AboutDlg/Close");
		Assert.DoesNotContain("AboutDlg", Program.Screen());
	}

	[Fact]
	public void ReachingAScoreMissionLevelUnlocksItsRoleOnce()
	{
		Home();
		// Mission level 2 does not unlock role 6; level 3 does and shows the tip.
		EventDispatchers.Dispatch(EventKeys.EventKey_ScoreMissionFinish, Events.create(2));
		Assert.False(RoleManager.Instance.IsAvatarPurchased(RoleManager.ToUid(6)));
		EventDispatchers.Dispatch(EventKeys.EventKey_ScoreMissionFinish, Events.create(3));
		Program.Run("frames 2");
		Assert.True(RoleManager.Instance.IsAvatarPurchased(RoleManager.ToUid(6)));
		Assert.Contains("RoleUnlockTip/Name  成功解锁六娃", Program.Screen());
	}

	[Fact]
	public void TheDaysFirstEndlessRunLendsARoleThePlayerLacks()
	{
		Home();
		// Stage 1000 is started directly, without the prepare window.
		StageManager.Instance.prepareStageIndex = 1000;
		StageManager.Instance.startStage();
		// The finally block ends the stage even when an assertion fails, so later tests do not
		// start inside it.
		try
		{
			Assert.True(CurPlayerData.Instance.isRecommendRole);
			Assert.False(RoleManager.Instance.IsAvatarPurchased(CurPlayerData.Instance.curRoleUid));
			// The lent role is the one that runs.
			Assert.Equal(CurPlayerData.Instance.avatarDataId.iRoleIndex, SimDriving.Instance.GetAvatar().m_data.roleInfo.roleIndex);
		}
		finally
		{
			StageManager.Instance.EndStage(1000, false);
		}
		// Today's date is saved as the day of the trial.
		Assert.Equal(DateTime.Today.ToShortDateString(), PlayerData.GetString("ExperienceRole_Time"));

		// Back Home after the trial run, the player's own role is current again.
		TestSetup.RunUntil(() => Program.Screen().Contains("ResultLimitless(Clone)/Home"));
		Program.Run("click UIWindowMount/Hlw3_NewResultWindow/Panel/ResultLimitless(Clone)/Home");
		Assert.False(CurPlayerData.Instance.isRecommendRole);
		// Leaving the result by Home clears the lent role and makes the selected role current
		// again.
		Assert.Equal(CurPlayerData.Instance.selectedUid, CurPlayerData.Instance.curRoleUid);
		OpenPrepare();
		// Nothing offers an unlock, as the current role is owned.
		Assert.DoesNotContain("Role/Unlock", Program.Screen());
	}
}
