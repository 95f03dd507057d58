using System;
using Xunit;

// The pet and car guides that the stage map begins once stages 1 and 2 are won. Runs
// after the run tests (name order), which win stage 1 on their own.
public class StageGuideTests : IDisposable
{
	readonly GameServerStandIn server = GameServerStandIn.Start(SocketDriver.Port);

	public void Dispose()
	{
		TestSetup.EndRun();
		TestSetup.Stop(server);
	}

	const string Home = "UIWindowMount/Hlw3_UIMainWindow/";
	const string Prep = "UIWindowMount/Hlw3_NewPrepareWindow/";
	const string Map = "UIWindowMount/Hlw3_StageSelectWindow/Map/";


	// Runs the stage from Home's Start to its finish line.
	static void Win(int stageIndex)
	{
		UIWindowMount.ChangeWindow(UIWindowId.Home, null);
		StageManager.Instance.prepareStageIndex = stageIndex;
		Program.Run("click " + Home + "Start");
		Program.Run("click " + Prep + "Start");
		TestSetup.ClosePackOffers();
		Assert.Equal(stageIndex, SceneManager.Instance.GetCurrentStageID());
		StageManager.Instance.EndStage(stageIndex, true);
		Program.Run("frames 2");
	}

	[Fact]
	public void AfterTheFirstStagesThePetAndCarGuidesRunToTheirEndAndTheMapGoesOn()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		Win(101);
		Win(102);
		GuideMgr guide = GuideMgr.Instance;
		for (int i = 0; i < 2; i++)
		{
			// Entering the map begins a guide; while it runs the map does not go on to a stage.
			UIWindowMount.ChangeWindow(UIWindowId.Home, null);
			Program.Run("click " + Home + "Stage");
			Assert.Contains(guide.curGuideId, new[] { GuideId.BuyPet, GuideId.BuyCar });
			MapInstance.Instance.handleOnClick();
			Assert.DoesNotContain(Map + "Center/Start", Program.Screen());

			// Its steps: the pets, or the cars, are shown and then left.
			Program.Run("click " + Map + "BackCenter/Back");
			Program.Run("click " + Home + "Pet");
			Program.Run("click UIWindowMount/Dota_NewPetWindow/Back");
			Program.Run("click " + Home + "Start");
			Program.Run("click " + Prep + "TabCars");
			Program.Run("click " + Prep + "Back");
		}
		Assert.True(guide.isGuideFinish(GuideId.BuyPet));
		Assert.True(guide.isGuideFinish(GuideId.BuyCar));
		Assert.Equal(GuideId.None, guide.curGuideId);

		Program.Run("click " + Home + "Stage");
		Assert.Equal(GuideId.None, guide.curGuideId);
		MapInstance.Instance.handleOnClick();
		int next = StageManager.Instance.prepareStageIndex;
		Assert.True(next > 101);
		Program.Run("click " + Map + "Center/Start");
		TestSetup.ClosePackOffers();
		Assert.True(SceneManager.IsInStage);
		Assert.Equal(next, SceneManager.Instance.GetCurrentStageID());
	}
}
