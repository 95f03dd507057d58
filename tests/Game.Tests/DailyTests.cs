using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Daily sign-in, weekly collect, score missions and notices, from Home.
public class DailyTests : IDisposable
{
	readonly GameServerStandIn server = GameServerStandIn.Start(SocketDriver.Port);

	public void Dispose()
	{
		server.Dispose();
	}

	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 600 && !done(); i++)
			PlayerLoop.RunFrame();
		Assert.True(done());
	}

	static void Home()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
	}

	[Fact]
	public void SignInGivesTodaysRewardOnceAndKeepsTheStreak()
	{
		Home();
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Sign");
		RunUntil(() => Program.Screen().Contains("Hlw3_NewDailyLoginDlg/Sign  Sign"));
		int days = DailySignInSystem.Instance.GetContinueDays();

		Program.Run("click UIDlgMount/Hlw3_NewDailyLoginDlg/Sign");
		string screen = Program.Screen();
		Assert.Contains("DinDin_AwardInfoListDlg/Items  ", screen);
		Assert.DoesNotContain("Hlw3_NewDailyLoginDlg/Sign  Sign", screen);
		Assert.Equal(days + 1, DailySignInSystem.Instance.GetContinueDays());
		Assert.Equal(days + 1, PlayerData.GetInt("LogOnDays"));
		Assert.False(DailySignInSystem.Instance.CanSign());
		Assert.Null(DailySignInSystem.Instance.getAward());
	}

	[Fact]
	public void ScoreMissionMovesOnWhenItsTasksAreCounted()
	{
		Home();
		ScoreMissionManager.MissionProgress progress = ScoreMissionManager.Instance.currentMission;
		ScoreMission mission = progress.CurrentScoreMission;
		Assert.Null(ScoreMissionSystem.Instance.CheckMissionFinish());

		foreach (IScoreTaskRecord task in progress.taskList)
			StatisticTrigger.Instance.Trigger(task.taskInfo.TaskType, task.taskInfo.ExtraParam, task.taskInfo.FinishCount);
		Program.Run("frames 1");
		Assert.Contains("scoreTaskTip/Progress  ", Program.Screen());

		List<BaseItem> award = ScoreMissionSystem.Instance.CheckMissionFinish();
		Assert.Equal(mission.FinishAward.id, award[0].id);
		Assert.Equal(mission.NextMissionID, progress.CurrentScoreMission.ID);
		Assert.All(progress.taskList, t => Assert.Equal(0, t.GetTaskProgerss()));
		Program.Run("frames 1");
		Assert.Contains("ScoreMission/Lev  " + mission.NextMissionID, Program.Screen());
	}

	[Fact]
	public void WeeklyCollectUsesTheBundledActivityWhenTheServerIsAway()
	{
		Home();
		RunUntil(() => WeeklyCollectSystem.Instance.ValidActivity);
		Program.Run("frames 1");
		int week = WeeklyCollectSystem.Instance.GetTaskIndex();
		Int_Int task = WeeklyCollectSystem.Instance.Tasks[week];
		Assert.Contains("Weekly/Progress  " + WeeklyCollectSystem.Instance.TaskRecord[week] + "/" + task.i2, Program.Screen());
		Assert.Empty(WeeklyCollectSystem.Instance.GetAward());

		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Weekly");
		Program.Run("frames 1");
		Assert.Contains("UIWeeklyMissionDlg/Tasks/GoingOn(Clone)/Progress  0/" + task.i2, Program.Screen());
	}

	[Fact]
	public void NoticeTextOpensTheNoticeDialog()
	{
		Home();
		EventDispatchers.Dispatch(EventKeys.EventKey_Notify, null);
		Program.Run("frames 1");
		Assert.Contains("Notice/Text  Welcome!", Program.Screen());
		Program.Run("click UIDlgMount/Notice/Ok");
		Assert.DoesNotContain("Notice/Text", Program.Screen());
	}
}
