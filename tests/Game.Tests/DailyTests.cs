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
		TestSetup.Stop(server);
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
		TestSetup.RunUntil(() => Program.Screen().Contains("Hlw3_NewDailyLoginDlg/Sign  Sign"));
		int days = DailySignInSystem.Instance.GetContinueDays();

		Program.Run("click UIDlgMount/Hlw3_NewDailyLoginDlg/Sign");
		string screen = Program.Screen();
		Assert.Contains("DinDin_AwardInfoListDlg/Items  ", screen);
		Assert.DoesNotContain("Hlw3_NewDailyLoginDlg/Sign  Sign", screen);
		// One sign adds one to the streak, saves it as LogOnDays, and leaves no second sign or
		// award for today.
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

		// Triggering each task's statistic with its finish count fills every task of the mission.
		foreach (IScoreTaskRecord task in progress.taskList)
			StatisticTrigger.Instance.Trigger(task.taskInfo.TaskType, task.taskInfo.ExtraParam, task.taskInfo.FinishCount);
		Program.Run("frames 1");
		Assert.Contains("scoreTaskTip/Progress  ", Program.Screen());

		// Taking the award moves the mission to its next ID and sets every task's progress back to
		// 0.
		List<BaseItem> award = ScoreMissionSystem.Instance.CheckMissionFinish();
		Assert.Equal(mission.FinishAward.id, award[0].id);
		Assert.Equal(mission.NextMissionID, progress.CurrentScoreMission.ID);
		Assert.All(progress.taskList, t => Assert.Equal(0, t.GetTaskProgerss()));
		Program.Run("frames 1");
		Assert.Contains("ScoreMission/Lev  " + mission.NextMissionID, Program.Screen());
	}

	[Fact]
	public void AScoreTasksTipShowsOnceAlsoAfterARestart()
	{
		Home();
		// A mission left finished by an earlier run moves on first, as at that run's end.
		ScoreMissionSystem.Instance.CheckMissionFinish();
		// The first unfinished task is filled so its tip can show.
		ScoreTask task = ScoreMissionManager.Instance.currentMission.taskList.Find(t => !t.IsFinished()).taskInfo;
		StatisticTrigger.Instance.Trigger(task.TaskType, task.ExtraParam, task.FinishCount);
		Program.Run("frames 1");
		Assert.Contains("scoreTaskTip/Progress  ", Program.Screen());

		// Loading Home again stands for a restart; a larger count for the same task must not bring
		// its tip back.
		Home();
		StatisticTrigger.Instance.Trigger(task.TaskType, task.ExtraParam, task.FinishCount + 1);
		Program.Run("frames 1");
		Assert.DoesNotContain("scoreTaskTip/Progress  ", Program.Screen());
	}

	[Fact]
	public void WeeklyCollectUsesTheBundledActivityWhenTheServerIsAway()
	{
		Home();
		// Waits until the weekly activity is valid before reading its tasks; Tasks[week].i2 is the
		// week's target.
		TestSetup.RunUntil(() => WeeklyCollectSystem.Instance.ValidActivity);
		Program.Run("frames 1");
		int week = WeeklyCollectSystem.Instance.GetTaskIndex();
		Int_Int task = WeeklyCollectSystem.Instance.Tasks[week];
		Assert.Contains("Weekly/Progress  " + WeeklyCollectSystem.Instance.TaskRecord[week] + "/" + task.i2, Program.Screen());
		Assert.Empty(WeeklyCollectSystem.Instance.GetAward());

		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Weekly");
		Program.Run("frames 1");
		Assert.Contains("UIWeeklyMissionDlg/Tasks/GoingOn(Clone)/Progress  " + WeeklyCollectSystem.Instance.TaskRecord[week] + "/" + task.i2, Program.Screen());
	}

	[Fact]
	public void NoticeTextOpensTheNoticeDialog()
	{
		Home();
		// The notify event carries no data; the dialog shows its text on the next frame.
		EventDispatchers.Dispatch(EventKeys.EventKey_Notify, null);
		Program.Run("frames 1");
		Assert.Contains("Notice/Text  Welcome!", Program.Screen());
		Program.Run("click UIDlgMount/Notice/Ok");
		Assert.DoesNotContain("Notice/Text", Program.Screen());
	}

	[Fact]
	public void GuideTipShowsOnceThenPassesTheClickOn()
	{
		Home();
		string tip = "UIWindowMount/Hlw3_UIMainWindow/Weekly/GuideTip/";
		Assert.Contains(tip + "New  [new]", Program.Screen());

		// Tapping the tip opens its guide dialog; Ok then opens the weekly dialog the button leads
		// to, removes the tip and clears its activity.
		Program.Run("click " + tip + "New Game Object");
		Assert.Contains("GuideTip_Weekly/Text", Program.Screen());
		Program.Run("click UIDlgMount/GuideTip_Weekly/Ok");
		Program.Run("frames 1");
		string screen = Program.Screen();
		Assert.Contains("UIWeeklyMissionDlg/Title", screen);
		Assert.DoesNotContain(tip, screen);
		Assert.False(GuideTipSystem.Instance.CheckActivity(GuideTipIdentification.WeeklyMission));
	}

	[Fact]
	public void GuideRunsItsStepsThenStaysFinished()
	{
		GuideMgr guide = GuideMgr.Instance;
		guide.BeginGuide(GuideId.Forge);
		Assert.Equal(GuideId.Forge, guide.curGuideId);
		// A done step for another guide is ignored and leaves the step index at 0.
		guide.OnCmdDone(GuideId.Bridge);
		Assert.Equal(0, guide.CurCmdIndex());
		// Four done steps end the Forge guide and mark it finished, so beginning it again starts
		// nothing.
		for (int i = 0; i < 4; i++)
			guide.OnCmdDone(GuideId.Forge);
		Assert.Equal(GuideId.None, guide.curGuideId);
		Assert.True(guide.isGuideFinish(GuideId.Forge));
		guide.BeginGuide(GuideId.Forge);
		Assert.Equal(GuideId.None, guide.curGuideId);
	}

	[Fact]
	public void DailyTaskAwardAndActivenessBoxAreTakenOnce()
	{
		Home();
		DailyActivitySystem daily = DailyActivitySystem.Instance;
		DailyActivityRecord task = daily.GetByActivityIndex(2);
		int before = daily.curActiveness;
		int progress = task.curProcess;
		// Adding the full count finishes daily task 2 whatever its progress was.
		StatisticTrigger.Instance.Trigger(task.dailyAct.type, task.dailyAct.countRequest);

		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Mission");
		Program.Run("frames 1");
		string window = "UIWindowMount/Hlw3_MissionWindow/Daily/";
		// The mission window lists the task as index, type and progress over count.
		Assert.Contains("2: " + task.dailyAct.type + " " + (progress + task.dailyAct.countRequest) + "/", Program.Screen());
		// Get takes every finished task (the runs of earlier tests may have finished others).
		int due = 0;
		foreach (int index in daily.getActivityList())
		{
			DailyActivityRecord done = daily.GetByActivityIndex(index);
			// Null or unfinished records add nothing; two finished tasks worth 10 and 20 make due
			// 30.
			due += done != null && done.IsFinished ? done.activeness : 0;
		}
		Program.Run("click " + window + "Get");
		string screen = Program.Screen();
		Assert.Contains("DinDin_AwardInfoListDlg/Items  ", screen);
		Assert.Contains("2: [taken]", screen);
		Assert.Equal(before + due, daily.curActiveness);
		// A taken task, and box 1 below, give no award a second time.
		Assert.Null(daily.GetAward(2));

		Program.Run("click " + window + "Box");
		Assert.True(daily.HasGotBox(1));
		Assert.Empty(daily.GetBoxAward(1));
	}
}
