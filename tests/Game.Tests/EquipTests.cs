using System;
using Xunit;

// Equipment: buying and choosing costumes, pets, cars and flying mounts from Home's windows.
public class EquipTests : IDisposable
{
	const string Prep = "UIWindowMount/Hlw3_NewPrepareWindow/";
	readonly GameServerStandIn server = GameServerStandIn.Start(SocketDriver.Port);

	public void Dispose()
	{
		TestSetup.Stop(server);
	}

	/// <summary>
	/// Balances are set after start so each test begins with known coins and jewels whatever
	/// earlier tests saved.
	/// </summary>
	static void Home(int coins, int jewels)
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		PlayerData.SetInt("GoldCoin", coins);
		PlayerData.SetInt("Jewel", jewels);
	}

	static void Click(string path)
	{
		// Asserts the click succeeded, then runs two frames for the UI to update.
		Assert.True(Program.Run("click " + path));
		Program.Run("frames 2");
	}

	[Fact]
	public void CostumeChosenOnTheRoleTabIsBoughtWithJewelsAndSaved()
	{
		Home(0, 60);
		// Role 1 is made current before the prepare window opens, so its costume row is the one
		// shown.
		int role = 1, skin = 1002;
		CurPlayerData.Instance.curRoleUid = RoleManager.ToUid(role);
		Click("UIWindowMount/Hlw3_UIMainWindow/Start");
		Assert.False(ReloadingSys.Instance.isOwnReloading(role, skin));
		// Tapping the icon makes skin 1002 the current costume before it is owned and shows its
		// price.
		Click(Prep + "Role/Reloading/Icon1");
		Assert.Equal(skin, ReloadingSys.Instance.getCurReload(role));
		Assert.Contains("Role/Reloading/Buy/PayLabel  50", Program.Screen());
		Click(Prep + "Role/Reloading/Buy");
		// 60 jewels less the price of 50 leaves 10.
		Assert.Equal(10, JewelMgr.Instance.jewel);
		Assert.True(ReloadingSys.Instance.isOwnReloading(role, skin));
		Assert.Equal(role + ":" + skin + "_" + skin + ",;", PlayerData.GetString("ReloadingStatus"));
		Assert.Contains("Role/Reloading/Owned  Owned", Program.Screen());
	}

	[Fact]
	public void PetWindowBuysTheShownPetAndMakesItCurrent()
	{
		Home(0, 100);
		Click("UIWindowMount/Hlw3_UIMainWindow/Pet");
		int pet = PetManager.Instance.ShowPetIndex;
		Assert.False(PetManager.Instance.isOwnPet(pet, 1));
		Click("UIWindowMount/Dota_NewPetWindow/Info/Buy");
		Assert.Equal(100 - 30, JewelMgr.Instance.jewel);
		Assert.Equal(pet, PetManager.Instance.CurPetIndex);
		Assert.StartsWith(pet + ":", PlayerData.GetString("PetStatus"));
		Assert.Contains("UIWindowMount/Dota_NewPetWindow/Info/Owned  Owned", Program.Screen());
	}

	[Fact]
	public void CarBoughtWithJewelsThenTheOldCarIsEquippedAgainBySecondTap()
	{
		Home(0, 100);
		Click("UIWindowMount/Hlw3_UIMainWindow/Start");
		Click(Prep + "TabCars");
		Click(Prep + "Cars/Row/Sprite1");
		Assert.Contains("Cars/Info/Buy/PayLabel  100", Program.Screen());
		Click(Prep + "Cars/Info/Buy");
		// The car's 100 jewels take the whole balance.
		Assert.Equal(0, JewelMgr.Instance.jewel);
		Assert.Contains("2, 1;", PlayerData.GetString("Key_CarStatus"));
		Assert.Equal(2, CarManager.Instance.CurCarIndex);

		// First tap only previews the owned car; the second equips it.
		Click(Prep + "Cars/Row/Sprite0");
		Assert.Equal(2, CarManager.Instance.CurCarIndex);
		Assert.Contains("Cars/Row/Sprite0/choose", Program.Screen());
		Click(Prep + "Cars/Row/Sprite0");
		Assert.Equal(1, CarManager.Instance.CurCarIndex);
		Assert.Contains("Cars/Row/Sprite0/check", Program.Screen());
	}

	[Fact]
	public void FlyingMountUpgradeChargesCoinsOnlyWhenTheyAreThere()
	{
		Home(1000, 0);
		Click("UIWindowMount/Hlw3_UIMainWindow/Start");
		Click(Prep + "TabFly");
		int mount = FlyingMountMgr.Instance.CurFlyingMountIndex;
		Assert.Equal(1, FlyingMountMgr.Instance.GetOwnFlyingMountLev(mount));
		// 1000 coins are not enough: the upgrade tap changes neither the level nor the coins.
		Click(Prep + "Fly/Info/Upper");
		Assert.Equal(1, FlyingMountMgr.Instance.GetOwnFlyingMountLev(mount));
		Assert.Equal(1000, GoldMgr.Instance.coin);

		PlayerData.SetInt("GoldCoin", 3000);
		// 3000 coins pay the level 2 upgrade exactly, and level 2 is this mount's top level.
		Click(Prep + "Fly/Info/Upper");
		Assert.Equal(2, FlyingMountMgr.Instance.GetOwnFlyingMountLev(mount));
		Assert.Equal(0, GoldMgr.Instance.coin);
		Assert.Contains(mount + ", 2;", PlayerData.GetString("FlyingMountStatus"));
		Assert.Contains("Fly/Info/Max  Max level", Program.Screen());
	}
}
