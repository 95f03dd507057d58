using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The start and the start flow's screens, driven through the host's frame loop.
public class StartTests : IDisposable
{
	readonly GameServerStandIn server = GameServerStandIn.Start(SocketDriver.Port);

	public void Dispose()
	{
		TestSetup.Stop(server);
	}

	static void Frames(int n)
	{
		Program.Run("frames " + n);
	}

	[Fact]
	public void BootLoadsConfigsAndCatalogsAndTalksToTheServer()
	{
		// The server keeps no best score from this unverified build, and its answer replaces the
		// local one.
		Program.LoadLevel("loading");
		UserInfo.SetEndlessScore(500);
		// Setting 500 and then waiting for 0 shows that the server's answer overwrote the local
		// score.
		TestSetup.RunUntil(() => UserInfo.EndlessScore == 0);

		Assert.NotNull(Global.Instance.configList.configPet.GetPetInfo(1, 1));
		Assert.NotEmpty(SceneGen.Instance.roleList.dictNamePrefab);
		Assert.NotEmpty(SceneGen.Instance.carPrefabList.dictNamePrefab);
		Assert.Contains(1, RoleManager.Instance.allAvatarIndexList);
		Assert.True(RoleManager.Instance.IsAvatarPurchased(RoleManager.ToUid(RoleManager.Instance.GetDefaultRoleIndex())));
		Assert.NotNull(UIControl.sWindows);
		TestSetup.RunUntil(() => ServerTimeSystem.Instance.HasServerTime);
	}

	[Fact]
	public void StartFlowGoesFromTheStoryThroughCopyrightToHomeByClicks()
	{
		Program.LoadLevel("loading");
		TestSetup.RunUntil(() => Program.Screen().Contains("BeginStory/Page1"));
		Program.Run("click BeginStory");
		Program.Run("click BeginStory");
		Assert.Contains("BeginStory/Page3", Program.Screen());
		Program.Run("click BeginStory");
		TestSetup.RunUntil(() => Program.Screen().Contains("UIWindowMount/CopyRightWindow/Copyright"));
		Program.Run("click UIWindowMount/CopyRightWindow");
		string home = Program.Screen();
		Assert.Contains("UIWindowMount/Hlw3_UIMainWindow/Title  Home", home);
		Assert.DoesNotContain("CopyRightWindow", home);
	}

	[Fact]
	public void DialogsAndTipsOpenThroughTheirMountsWithTheirParam()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		List<bool> answers = new List<bool>();
		// The Select dialog's param is a tuple of its label and the callback that gets the
		// player's choice, which answers.Add records.
		UIDlgMount.ShowDlg(UIDlgId.Select, Params.Factory.Create(Tuple.Create<string, Action<bool>>("Leave the game?", answers.Add)));
		UITipMount.ShowTextTip("Saved");
		Frames(1);
		string screen = Program.Screen();
		Assert.Contains("SelectDlg/Label  Leave the game?", screen);
		Assert.Contains("Saved", screen);

		Program.Run("click UIDlgMount/SelectDlg/Ok");
		Assert.Equal(new[] { true }, answers);
		Assert.DoesNotContain("Leave the game?", Program.Screen());
		// The text tip must be gone within 90 frames of being shown.
		Frames(90);
		Assert.DoesNotContain("Saved", Program.Screen());
	}

	[Fact]
	public void ReturningAfterHalfAnHourReloadsTheGame()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
		List<string> loaded = new List<string>();
		// The host's level-load handler is swapped for one that only records names, and the
		// finally block restores it so later tests load levels again.
		Action<string> host = Application.loadLevelHandler;
		Application.loadLevelHandler = loaded.Add;
		try
		{
			Program.Run("pause");
			// Backdating loseFocusTime makes the pause 29.5 minutes, just under half an hour, so
			// resuming must not reload.
			Global.Instance.loseFocusTime = DateTime.Now.AddMinutes(-29.5);
			Program.Run("resume");
			Frames(1);
			Assert.Empty(loaded);

			Program.Run("pause");
			// At 31 minutes the pause passes half an hour, so resuming loads "loading" once.
			Global.Instance.loseFocusTime = DateTime.Now.AddMinutes(-31);
			Program.Run("resume");
			Frames(1);
			Assert.Equal(new[] { "loading" }, loaded);
		}
		finally
		{
			Application.loadLevelHandler = host;
		}
	}
}
