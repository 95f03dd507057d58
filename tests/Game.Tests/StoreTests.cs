/*
 * Drives the store, lottery, gift-pack and billing paths by clicking the game's windows by scene
 * path, then reads coin, gem and prop counts back from the game's managers. Each test gets its own
 * game server from the field initializer, and the constructor starts the game so every test begins
 * at Home; Dispose stops the server and waits for the client to see the close. The game keeps its
 * state in statics, so tests set balances through Coins and Jewels first and compare counts with
 * values read before the action rather than with fixed totals.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The store and money jobs, from Home through the game's own windows and dialogs.
public class StoreTests : IDisposable
{
	/// <summary>
	/// Field initializers run before the constructor body, so the start below connects to this
	/// test's server.
	/// </summary>
	readonly GameServerStandIn server = GameServerStandIn.Start(SocketDriver.Port);

	/// <summary>
	/// Every test begins from a fresh start at the Home window, but counts and records left by
	/// earlier tests are not reset here.
	/// </summary>
	public StoreTests()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
	}

	public void Dispose()
	{
		TestSetup.Stop(server);
	}

	/// <summary>
	/// Set balances through the stored player data keys, which the managers read back: after
	/// Coins(1000), a 200-coin buy leaves GoldMgr.Instance.coin at 800.
	/// </summary>
	static void Coins(int n) { PlayerData.SetInt("GoldCoin", n); }
	static void Jewels(int n) { PlayerData.SetInt("Jewel", n); }

	// The gems among awarded items (prop 402), which are paid at once.
	static int Gems(IEnumerable<BaseItem> items)
	{
		// Items with other ids add nothing, and an empty list gives 0.
		return items.Where(i => i.id == 402).Sum(i => i.num);
	}

	// The items that the treasure-box tip opens.
	static IEnumerable<BaseItem> BoxTipItems()
	{
		// Throws if the tip is not showing, because Find then returns null, so call this only
		// after a box has been bought.
		NewUITip tip = GameObject.Find("UITipMount/BuyRandomItemTip").GetComponent<NewUITip>();
		return ((UIBuyRandomItemSuccessTip.Param)tip.mParam.Getobject()).list.Select(c => c.item);
	}

	/// <summary>
	/// Hands out the list's Add as the callback, so each answer a purchase reports is kept in
	/// order; an empty list means no answer has come yet.
	/// </summary>
	static List<bool> Answers(out Action<bool> cb)
	{
		List<bool> answers = new List<bool>();
		cb = answers.Add;
		return answers;
	}

	[Fact]
	public void StoreBuysAPropWithCoinsAndAnRmbItemStaysUnpaid()
	{
		// From 1000 coins the first row costs 200 and adds one prop 101, as the next asserts
		// expect.
		Coins(1000);
		int magnets = PropManager.Instance.getPropNum(101);
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Store");
		Program.Run("click UIWindowMount/Hlw3_UIStoreWindow/DinDin_StoreContent(Clone)/Scroll/PropItem(Clone)/Buy");
		Assert.Equal(800, GoldMgr.Instance.coin);
		Assert.Equal(magnets + 1, PropManager.Instance.getPropNum(101));
		Assert.Contains("BuyItemSuccessTip/Panel/Label  Got:MagnetX1", Program.Screen());
		Assert.Contains("PropItem(Clone)#2/Name  Sprint", Program.Screen());
		// The sale price, or the old one once an earlier test has used the sale up.
		string sprint = Program.At("UIWindowMount/Hlw3_UIStoreWindow/DinDin_StoreContent(Clone)/Scroll/PropItem(Clone)#2/Price").GetComponent<UILabel>().text;
		Program.Run("click UIWindowMount/Hlw3_UIStoreWindow/DinDin_StoreContent(Clone)/Scroll/PropItem(Clone)#2/Buy");
		// The price label must hold only digits for int.Parse; with a shown price of 300, 500
		// coins are left.
		Assert.Equal(800 - int.Parse(sprint), GoldMgr.Instance.coin);
		Assert.Contains("BuyItemSuccessTip/Panel/Label  Got:SprintX1", Program.Screen());

		Program.Run("click UIWindowMount/Hlw3_UIStoreWindow/StoreTab");
		Assert.Contains("ShopItem(Clone)/Price  6 yuan", Program.Screen());
		int jewels = JewelMgr.Instance.jewel;
		bool? paid = null;
		// The callback must run before BuyProp returns and report false with the gems unchanged;
		// if it never runs, paid stays null and Assert.False fails as well.
		ShopPurchaseMgr.Instance.BuyProp(105, (b, items) => paid = b, false);
		Assert.False(paid);
		Assert.Equal(jewels, JewelMgr.Instance.jewel);
	}

	[Fact]
	public void CoinsAwardedAsAnItemArePaidAndBoughtStockSurvivesARestart()
	{
		Coins(0);
		// The awarded coins are paid into the balance at once: from 0 the award leaves 400.
		CommonFunctions.DispatchAward(BaseItem.Create(ItemType.Prop, 1, 400));
		Assert.Equal(400, GoldMgr.Instance.coin);
		int magnets = PropManager.Instance.getPropNum(101);
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Store");
		// Two buys of the 200-coin first row use up the 400 exactly and add two to prop 101.
		Program.Run("click UIWindowMount/Hlw3_UIStoreWindow/DinDin_StoreContent(Clone)/Scroll/PropItem(Clone)/Buy");
		Program.Run("click UIWindowMount/Hlw3_UIStoreWindow/DinDin_StoreContent(Clone)/Scroll/PropItem(Clone)/Buy");
		Assert.Equal(0, GoldMgr.Instance.coin);
		// CheckSave writes the counts and the flag to storage before memory is cleared below.
		PersisitentAttribute.Instance.SetPersistentAttr(PersistentFlags.PersistentDoubleGolds);
		PlayerData.CheckSave();

		// A new process starts with no stored counts or flags in memory.
		IntEncrptSystem.Instance.Purge();
		PersisitentAttribute.Instance.Purge();
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		// Both stores were purged, so the count and the flag can only come back from what
		// CheckSave wrote.
		Assert.Equal(magnets + 2, PropManager.Instance.getPropNum(101));
		Assert.True(PersisitentAttribute.Instance.HasPersistentAttr(PersistentFlags.PersistentDoubleGolds));
	}

	[Fact]
	public void LotterySpinChargesCoinsAndGrantsAnItem()
	{
		Coins(6000);
		Jewels(0);
		// Tickets and points won in boxes would pay the spin first.
		RaffleTicketMgr.Instance.SpendTicket(RaffleTicketMgr.Instance.Ticket);
		IntegralMgr.Instance.SpendIntegral(IntegralMgr.Instance.integral);
		// A spin costs 5000 coins: from 6000 it leaves 1000.
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Lottery");
		Program.Run("click UIWindowMount/UILotteryWindow/Start");
		Assert.Equal(1000, GoldMgr.Instance.coin);
		// The prize dialog shows some frames after the spin, so frames run until it appears.
		TestSetup.RunUntil(() => Program.Screen().Contains("DinDin_AwardInfoListDlg"));
		string prize = GameObject.Find("UIDlgMount/DinDin_AwardInfoListDlg/Items").GetComponent<UILabel>().text;
		// A coin prize reads "Coins x" followed by the amount, parsed from offset 7 and added to
		// the 1000 left, so "Coins x300" expects 1300; any other prize leaves the coins as they
		// are.
		Assert.Equal(1000 + (prize.StartsWith("Coins x") ? int.Parse(prize.Substring(7)) : 0), GoldMgr.Instance.coin);

		Coins(1000);
		Jewels(0);
		// 1000 coins is short of the 5000 price and gems are zero, so the spin is refused with a
		// message.
		Program.Run("click UIWindowMount/UILotteryWindow/Start");
		Assert.Contains("Not enough to spin", Program.Screen());

		// Exactly the price pays for a spin.
		Coins(5000);
		// The window is left and opened again before the spin at exactly 5000, which must end at
		// 0.
		Program.Run("click UIWindowMount/UILotteryWindow/Back");
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Lottery");
		Program.Run("click UIWindowMount/UILotteryWindow/Start");
		Assert.Equal(0, GoldMgr.Instance.coin);
	}

	[Fact]
	public void LotteryIntrosReadAsTextAndATapShowsTheItemTillClosed()
	{
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Lottery");
		Assert.Contains("Intros/Intro(Clone)#2/Name  Gems", Program.Screen());
		// Tapping the second intro row, named Gems above, opens a dialog with that item's icon and
		// text; Close removes it.
		Program.Run("click UIWindowMount/UILotteryWindow/Intros/Intro(Clone)#2");
		string screen = Program.Screen();
		Assert.Contains("GoodsIntroDlg/Icon  [icon_jewel]", screen);
		Assert.Contains("GoodsIntroDlg/Intro  Gems to spend in the shop", screen);
		Program.Run("click UIDlgMount/GoodsIntroDlg/Close");
		Assert.DoesNotContain("GoodsIntroDlg", Program.Screen());
	}

	[Fact]
	public void LotteryShopBuysARowThenChecksThePhoneNumber()
	{
		Jewels(5);
		// The row's buy costs 2 gems, taking 5 to 3, and adds one to prop 301.
		int charges = PropManager.Instance.getPropNum(301);
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/LotteryShop");
		Assert.Contains("Row(Clone)#2/Name  Score multiplier", Program.Screen());
		// GameObject.Find does not return inactive objects and the phone panel starts hidden, so
		// it is reached through its parent's transform.
		GameObject phone = GameObject.Find("UIDlgMount/UIStoreDlgLottery").transform.Find("Phone").gameObject;
		Assert.False(phone.activeSelf);
		Program.Run("click UIDlgMount/UIStoreDlgLottery/Rows/Row(Clone)/Buy");
		Assert.Equal(3, JewelMgr.Instance.jewel);
		Assert.Equal(charges + 1, PropManager.Instance.getPropNum(301));
		Assert.True(phone.activeSelf);
		// A too-short number is refused and the panel stays; a well-formed one is sent and the
		// panel hides.
		Program.Run("type UIDlgMount/UIStoreDlgLottery/Phone/Input 1234");
		Program.Run("click UIDlgMount/UIStoreDlgLottery/Phone/Submit");
		Assert.Contains("Not a phone number", Program.Screen());
		Program.Run("type UIDlgMount/UIStoreDlgLottery/Phone/Input 13812345678");
		Program.Run("click UIDlgMount/UIStoreDlgLottery/Phone/Submit");
		Assert.Contains("Phone number sent", Program.Screen());
		Assert.False(phone.activeSelf);
		// Calls the validator directly on a number of the same length that it must refuse.
		Assert.False(PhoneNumberCheck.Check("15412345678"));
	}

	// The Store's Sprint row: on sale (price 300, 400 crossed out, the time left refreshed while the
	// Store is open) until its limit of two buys, then at its old price, after a restart too.
	[Fact]
	public void StoreShowsTheSaleUntilItsLimitThenAsksTheOldPrice()
	{
		// The sale system must be on, and id 1 must report MinValue as its time left.
		Assert.True(StoreSaleSystem.Instance.enable);
		Assert.Equal(TimeSpan.MinValue, StoreSaleSystem.Instance.LeftTime(1));
		Coins(10000);
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Store");
		const string sprint = "UIWindowMount/Hlw3_UIStoreWindow/DinDin_StoreContent(Clone)/Scroll/PropItem(Clone)#2/";
		string screen = Program.Screen();
		Assert.Contains(sprint + "Name  Sprint", screen);
		Assert.Contains(sprint + "Price  300", screen);
		Assert.Contains(sprint + "OldPrice  400", screen);
		Assert.Contains(sprint + "SaleTime  On sale: ", screen);
		// The time left is written anew each frame while the Store is open.
		UILabel left = Program.At(sprint + "SaleTime").GetComponent<UILabel>();
		// Blanking the label shows whether the next frame writes it again.
		left.text = "";
		Program.Run("frames 1");
		Assert.StartsWith("On sale: ", left.text);
		int bought = 0;
		// Buys until the sale stops being valid, capped at 5 so the loop ends if it never does;
		// bought counts only these buys, so if an earlier test already took one at the sale price,
		// bought is 1, the record still reads 2 and 9700 coins remain.
		for (; bought < 5 && StoreSaleSystem.Instance.IsValidOnSale(2); bought++)
			Program.Run("click " + sprint + "Buy");
		Assert.Equal(2, StoreSaleSystem.Instance.GetRecordNum(2));
		Assert.Equal(10000 - 300 * bought, GoldMgr.Instance.coin);
		screen = Program.Screen();
		Assert.Contains(sprint + "Price  400", screen);
		// The old-price label is still present but empty, so its line ends right after the name.
		Assert.Contains(sprint + "OldPrice  " + Environment.NewLine, screen);
		Assert.DoesNotContain(sprint + "SaleTime", screen);
		// After the limit a buy costs the old 400.
		Program.Run("click " + sprint + "Buy");
		Assert.Equal(10000 - 300 * bought - 400, GoldMgr.Instance.coin);
		// A new process starts with no sale system in memory.
		((IPurge)StoreSaleSystem.Instance).Purge();
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Store");
		// The buy record survived the restart, so the old price still shows.
		Assert.Contains(sprint + "Price  400", Program.Screen());

		// The box display dialog is shown directly and its texture loads over several frames; the
		// sale texture of the first box is expected.
		UIDlgMount.ShowDlg(UIDlgId.StoreBoxDisplay, Params.Factory.Create(true));
		PlayerLoop.RunFrame();
		UITexture box = GameObject.Find("UIDlgMount/UIStoreBoxDisplay/Box1").GetComponent<UITexture>();
		TestSetup.RunUntil(() => box.mainTexture != null);
		Assert.Equal("storeBox1Sale", box.mainTexture.name);
	}

	// A sale config fetched at the first start, after the built-in one's times were read, sets
	// the sale's time left.
	[Fact]
	public void ASaleConfigFetchedAtTheStartReplacesTheSaleTimesAlreadyRead()
	{
		// Serves a bundle version file and a sale config copied from the built-in one with its end
		// dates moved a year earlier, so the fetched config can be told apart by its time left.
		string bundles = System.IO.Path.Combine(DownloadServerStandIn.Folder, "dalvivo/Dalvivo_Android/AssetBundles/");
		System.IO.Directory.CreateDirectory(bundles);
		System.IO.File.WriteAllText(bundles + "version.txt", "ConfigStoreSale=2\n");
		System.IO.File.WriteAllText(bundles + "ConfigStoreSale", System.IO.File.ReadAllText(
			System.IO.Path.Combine(Application.resourcesFolder, "ConfigStoreSale.prefab.json")).Replace("2099/12/31", "2098/12/31"));
		// Disposing ends the download server when the block is left.
		using (Program.StartDownloadServer())
		{
			// A new process: no bundle check has run yet.
			typeof(AssetBundleManager).GetField("s_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			Program.LoadLevel("loading");
			Program.RunUntilStarted();
			TestSetup.RunUntil(() => AssetBundleManager.Instance.hasDone);
			Assert.Equal(2, AssetBundleManager.Instance.GetLocalVersion("ConfigStoreSale"));
			// The time left for id 2 must be positive and end before the cutoff built here, which
			// only the fetched config's earlier end allows.
			TestSetup.RunUntil(() => StoreSaleSystem.Instance.LeftTime(2) > TimeSpan.Zero
				&& StoreSaleSystem.Instance.LeftTime(2) < new DateTime(2099, 1, 1) - DateTime.Now);
		}
	}

	[Fact]
	public void GiftPacksPopOnStoreAndExitAndBuyWithCoinsOrStayUnpaid()
	{
		// Packs pop when the Store opens and when Exit is tapped; cancelling the exit dialog
		// leaves the packs dialog still to close.
		Assert.True(GiftSystem.Instance.Enable);
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Store");
		Assert.Contains("NodePackDlg/Name  Runner pack", Program.Screen());
		Program.Run("click UIDlgMount/NodePackDlg/Close");
		Program.Run("click UIWindowMount/Hlw3_UIStoreWindow/Back");
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Exit");
		string screen = Program.Screen();
		Assert.Contains("NodePackDlg/Title  Gift packs", screen);
		Program.Run("click UIDlgMount/DinDin_ExitDlg/Cancel");
		Program.Run("click UIDlgMount/NodePackDlg/Close");
		Assert.DoesNotContain("NodePackDlg", Program.Screen());

		// The training stage won: the packs of the training's end pop as it ends.
		StageManager.Instance.prepareStageIndex = SysConfig.Instance.TrainingStageID;
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Start");
		Program.Run("click UIWindowMount/Hlw3_NewPrepareWindow/Start");
		// A pack may pop at the start gate, so it is closed only when present.
		if (Program.Screen().Contains("NodePackDlg"))
			Program.Run("click UIDlgMount/NodePackDlg/Close");
		Assert.True(SceneManager.IsInStage);
		StageManager.Instance.EndStage(SysConfig.Instance.TrainingStageID, true);
		Program.Run("frames 1");
		// The fight's end offers the starter pack; the training's end's offer comes after it.
		Assert.Contains("NodePackDlg/Name  Starter pack", Program.Screen());
		Program.Run("click UIDlgMount/NodePackDlg/Close");
		Assert.Contains("NodePackDlg/Title  Gift packs", Program.Screen());

		PackChannel channel = GiftSystem.Instance.GetChannelConfig(CompileConfig.Instance.customChannel);
		Action<bool> cb;
		List<bool> answers = Answers(out cb);
		// Pack 1 is bought with nothing to pay for it and answers false; pack 2, after setting 600
		// coins, answers true and adds two to prop 102.
		GiftSystem.Instance.BuyPack(channel.GetPackItem(1), (b, items) => cb(b));
		Coins(600);
		int sprints = PropManager.Instance.getPropNum(102);
		GiftSystem.Instance.BuyPack(channel.GetPackItem(2), (b, items) => cb(b));
		Assert.Equal(new[] { false, true }, answers);
		Assert.Equal(sprints + 2, PropManager.Instance.getPropNum(102));
		// ToString writes the config back as XML that names the pack.
		Assert.Contains("name=\"Runner pack\"", GiftSystem.Instance.ToString());

		// The config written back reads in again as it was.
		Mono.Xml.SecurityParser xml = new Mono.Xml.SecurityParser();
		// Parsing that XML again must give each pack's repeat and line and each random pack's
		// real-pack ids, compared in order.
		xml.LoadXml(GiftSystem.Instance.ToString());
		PackChannel again = PackParse.Parse(xml.ToXml()).channels[channel.channel];
		Assert.Equal(channel.pack.Select(p => p.repeat + "," + p.line), again.pack.Select(p => p.repeat + "," + p.line));
		Assert.Equal(channel.randomPacks.SelectMany(r => r.mRealPacks.Select(i => i.i1)), again.randomPacks.SelectMany(r => r.mRealPacks.Select(i => i.i1)));

		// A config with no random packs too.
		again.randomPacks = null;
		PackConfig plain = new PackConfig { channels = new Dictionary<string, PackChannel> { { again.channel, again } } };
		// Writing, parsing and writing again must give the same text, so a null random-pack list
		// survives the round trip.
		string written = PackToXml.ToXml(plain).ToString();
		xml.LoadXml(written);
		Assert.Equal(written, PackToXml.ToXml(PackParse.Parse(xml.ToXml())).ToString());
	}

	[Fact]
	public void CarrierOrderAnswersUnpaidAndExitQuitsOnlyOnOk()
	{
		Action<bool> cb;
		List<bool> answers = Answers(out cb);
		// The order is answered false before Order returns.
		PayUtil.Instance.Order(3, cb);
		Assert.Equal(new[] { false }, answers);

		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Exit");
		Program.Run("click UIDlgMount/DinDin_ExitDlg/Cancel");
		// Cancel must not ask to quit while Ok must; the flag is cleared afterwards so later tests
		// do not start as quitting.
		Assert.False(Application.isQuitRequested);
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Exit");
		Program.Run("click UIDlgMount/DinDin_ExitDlg/Ok");
		Assert.True(Application.isQuitRequested);
		Application.isQuitRequested = false;
	}

	[Fact]
	public void SkillConsumableDialogBuysWithGems()
	{
		Jewels(5);
		int charges = PropManager.Instance.getPropNum(301);
		// One frame builds the dialog before the screen is read; a buy costs 2 gems and the count
		// label shows the new total.
		UIDlgMount.ShowDlg(UIDlgId.BuySkillCustomable, null);
		PlayerLoop.RunFrame();
		Assert.Contains("BuySkillCustomableDlg/Name  Skill charge", Program.Screen());
		Program.Run("click UIDlgMount/BuySkillCustomableDlg/Buy");
		Assert.Equal(3, JewelMgr.Instance.jewel);
		Assert.Equal(charges + 1, PropManager.Instance.getPropNum(301));
		Assert.Contains("BuySkillCustomableDlg/Num  " + (charges + 1), Program.Screen());
	}

	[Fact]
	public void JewelShortageDialogStaysOnUnpaidBillingAndClosesWithFalse()
	{
		Jewels(3);
		Action<bool> cb;
		List<bool> answers = Answers(out cb);
		// Asking 10 gems with only 3 opens the shortage dialog instead of paying, at first without
		// a Close button.
		ExpendMgr.instance.Buy("Revive", BasePrice.Create(PriceType.Jewel, 10), cb);
		PlayerLoop.RunFrame();
		string screen = Program.Screen();
		Assert.Contains("Hlw3_LessJewelDlg/BuyNum  6 yuan for 60 gems", screen);
		Assert.DoesNotContain("Hlw3_LessJewelDlg/Close", screen);

		// Ok starts a money purchase that does not complete here, so no answer comes and the
		// dialog stays.
		Program.Run("click UIDlgMount/Hlw3_LessJewelDlg/Ok");
		Assert.Empty(answers);
		Assert.Contains("Hlw3_LessJewelDlg", Program.Screen());
		// After 180 frames Close can be tapped; closing answers false and leaves the gems at 3.
		Program.Run("frames 180");
		Program.Run("click UIDlgMount/Hlw3_LessJewelDlg/Close");
		Assert.Equal(new[] { false }, answers);
		Assert.Equal(3, JewelMgr.Instance.jewel);
		Assert.DoesNotContain("Hlw3_LessJewelDlg", Program.Screen());
	}

	[Fact]
	public void BoughtBoxOpensInTheTipAndTenMoreAreBoughtWithGems()
	{
		Jewels(100);
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Store");
		Program.Run("click UIWindowMount/Hlw3_UIStoreWindow/StoreTab");
		Assert.Contains("ShopItem(Clone)#4/Name  Treasure box", Program.Screen());
		// The fourth shop row costs 3 gems: from 100 it leaves 97, plus any gems in the box, which
		// are paid at once.
		Program.Run("click UIWindowMount/Hlw3_UIStoreWindow/DinDin_StoreContent(Clone)/Scroll/ShopItem(Clone)#4/Buy");
		Assert.Equal(97 + Gems(BoxTipItems()), JewelMgr.Instance.jewel);
		Assert.Contains("BuyRandomItemTip/OpenBox  Tap the box", Program.Screen());
		// The frames between taps let the tip reach the state where each next tap works.
		Program.Run("frames 20");
		Program.Run("click UITipMount/BuyRandomItemTip/OpenBox");
		Program.Run("frames 60");
		Assert.Contains("BuyRandomItemTip/Get  Got ", Program.Screen());
		Program.Run("frames 40");
		int jewels = JewelMgr.Instance.jewel;
		// Tens costs 90 gems; the tip then shows the new items, so their gems are added and the
		// earlier Got line is gone.
		Program.Run("click UITipMount/BuyRandomItemTip/Tens");
		Assert.Equal(jewels - 90 + Gems(BoxTipItems()), JewelMgr.Instance.jewel);
		Assert.DoesNotContain("BuyRandomItemTip/Get  Got ", Program.Screen());
	}
}
