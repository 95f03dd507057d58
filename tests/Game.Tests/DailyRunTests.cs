using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Daily tasks, score missions, weekly texts and the first guides as runs move them (D2-D5).
// Runs before DailyTests (name order), so score mission 1 is still the current one.
public class DailyRunTests : IDisposable
{
	readonly GameServerStandIn server = GameServerStandIn.Start(SocketDriver.Port);

	public void Dispose()
	{
		if (SceneManager.IsInStage)
		{
			StageManager.Instance.EndStage(SceneManager.Instance.GetCurrentStageID(), false);
		}
		TestSetup.Stop(server);
	}

	const string Home = "UIWindowMount/Hlw3_UIMainWindow/";
	const string Prep = "UIWindowMount/Hlw3_NewPrepareWindow/";
	const string Map = "UIWindowMount/Hlw3_StageSelectWindow/Map/";

	static void Start()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
	}

	// Runs the stage from Home's Start, closing the gift packs offered at the start gate.
	static void Play(int stageIndex)
	{
		UIWindowMount.ChangeWindow(UIWindowId.Home, null);
		StageManager.Instance.prepareStageIndex = stageIndex;
		Program.Run("click " + Home + "Start");
		Program.Run("click " + Prep + "Start");
		while (Program.Screen().Contains("UIDlgMount/NodePackDlg/Close"))
			Program.Run("click UIDlgMount/NodePackDlg/Close");
		Assert.True(SceneManager.IsInStage);
	}

	[Fact]
	public void ARunsScoreDistanceGoldAndPickupsMoveTheDailyTasksAndTheScoreMission()
	{
		Start();
		ScoreMissionManager.MissionProgress mission = ScoreMissionManager.Instance.currentMission;
		Assert.Equal(1, mission.CurrentScoreMission.ID);
		int[] before = mission.taskList.Select(t => t.GetTaskProgerss()).ToArray();
		DailyActivitySystem daily = DailyActivitySystem.Instance;
		DailyActivityRecord pickups = daily.GetByActivityIndex(1);
		int scored = daily.GetByActivityIndex(2).curProcess;
		// One pickup short of the daily count: the run's magnet fills the runner window's row.
		StatisticTrigger.Instance.Trigger(StatisticType.TotalPropGot, pickups.dailyAct.extraParam, pickups.dailyAct.countRequest - 1 - pickups.curProcess);

		JewelMgr.Instance.AddJewel(100);
		Play(102);
		PropManager.Instance.OnEatProp(pickups.dailyAct.extraParam);
		Program.Run("frames 1");
		string row = "Hlw3_UIRunnerWindow/Collect/CollectProp(Clone)/Row/No(Clone)  [collect_has]";
		Assert.Equal(pickups.dailyAct.countRequest, Program.Screen().Split('\n').Count(l => l.Contains(row)));
		Program.Run("frames 70");
		Assert.Contains("Hlw3_UIRunnerWindow/Collect/CollectSuccess(Clone)  Daily pickups collected!", Program.Screen());

		SimDriving.Instance.Die();
		Program.Run("frames 2");
		Program.Run("click UIDlgMount/Hlw3_NewReviveDlg/GiveUp");
		Program.Run("frames 60");
		Assert.False(SceneManager.IsInStage);
		SceneManager run = SceneManager.Instance;
		Assert.True(run.Distance > 0f);
		int[] got = { (int)run.StageScore_AfterBuff, (int)run.Distance, run.GoldCoinEarned };
		for (int i = 0; i < 3; i++)
			Assert.Equal(Math.Min(Math.Max(before[i], got[i]), mission.taskList[i].taskInfo.FinishCount), mission.taskList[i].GetTaskProgerss());
		Assert.True(daily.GetByActivityIndex(1).IsFinished);
		Assert.Equal(scored + got[0], daily.GetByActivityIndex(2).curProcess);
	}

	[Fact]
	public void TheWeeklyDialogAndTheScoreTasksShowTexts()
	{
		Start();
		TestSetup.RunUntil(() => WeeklyCollectSystem.Instance.ValidActivity);
		int week = WeeklyCollectSystem.Instance.GetTaskIndex();
		Program.Run("click " + Home + "Weekly");
		Program.Run("frames 1");
		string screen = Program.Screen();
		string task = "UIWeeklyMissionDlg/Tasks/GoingOn(Clone)/";
		Assert.Contains(task + "Week  Week " + (week + 1), screen);
		Assert.Contains(task + "Award  Award: ", screen);
		Assert.Matches(System.Text.RegularExpressions.Regex.Escape(task) + @"Left  (\d+d left|\d+:\d\d:\d\d\(left\))", screen);
		Program.Run("click UIDlgMount/UIWeeklyMissionDlg/Close");

		UIWindowMount.ChangeWindow(UIWindowId.Mission, Params.Factory.Create((int)MissionTag.Score));
		Program.Run("frames 1");
		ScoreTask first = ScoreMissionManager.Instance.currentMission.taskList[0].taskInfo;
		Assert.Contains("Score/Tasks/Task" + first.ID + "/Desc  " + first.Describe, Program.Screen());
		Assert.DoesNotContain("ScoreTask_", Program.Screen());
	}

	[Fact]
	public void AfterTheFirstStagesThePetAndCarGuidesRunToTheirEnd()
	{
		Start();
		GuideMgr guide = GuideMgr.Instance;
		Play(101);
		StageManager.Instance.EndStage(101, true);
		Program.Run("frames 2");
		Program.Run("click UIWindowMount/Hlw3_NewResultWindow/Panel/ResultStages(Clone)/Map");
		Assert.Equal(GuideId.BuyCar, guide.curGuideId);

		// The car guide: the prepare window's cars are shown, then left.
		Program.Run("click " + Map + "BackCenter/Back");
		Program.Run("click " + Home + "Start");
		Program.Run("click " + Prep + "TabCars");
		Program.Run("click " + Prep + "Back");
		Assert.True(guide.isGuideFinish(GuideId.BuyCar));

		Play(102);
		StageManager.Instance.EndStage(102, true);
		Program.Run("frames 2");
		Program.Run("click UIWindowMount/Hlw3_NewResultWindow/Panel/ResultStages(Clone)/Map");
		Assert.Equal(GuideId.BuyPet, guide.curGuideId);

		// The pet guide: the pet window is shown, then left.
		Program.Run("click " + Map + "BackCenter/Back");
		Program.Run("click " + Home + "Pet");
		Program.Run("click UIWindowMount/Dota_NewPetWindow/Back");
		Assert.True(guide.isGuideFinish(GuideId.BuyPet));
		Assert.Equal(GuideId.None, guide.curGuideId);

		// With no guide running, the map goes on to the next stage and starts it.
		Program.Run("click " + Home + "Stage");
		MapInstance.Instance.handleOnClick();
		Assert.Equal(102, StageManager.Instance.prepareStageIndex);
		Program.Run("click " + Map + "Center/Start");
		while (Program.Screen().Contains("UIDlgMount/NodePackDlg/Close"))
			Program.Run("click UIDlgMount/NodePackDlg/Close");
		Assert.True(SceneManager.IsInStage);
		Assert.Equal(102, SceneManager.Instance.GetCurrentStageID());
	}
}
