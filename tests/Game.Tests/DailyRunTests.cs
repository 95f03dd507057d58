using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Daily tasks, score missions and weekly texts as runs move them. Runs before
// DailyTests (name order), so score mission 1 is still the current one.
public class DailyRunTests : IDisposable
{
	readonly GameServerStandIn server = GameServerStandIn.Start(SocketDriver.Port);

	public void Dispose()
	{
		TestSetup.EndRun();
		TestSetup.Stop(server);
	}

	const string Home = "UIWindowMount/Hlw3_UIMainWindow/";
	const string Prep = "UIWindowMount/Hlw3_NewPrepareWindow/";

	static void Start()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
	}

	// Runs the stage from Home's Start, closing the gift packs offered at the start gate.
	static void Play(int stageIndex)
	{
		// Going to Home first makes the Start path exist whatever window was left open; the stage
		// index must be set before the clicks reach the prepare window's Start.
		UIWindowMount.ChangeWindow(UIWindowId.Home, null);
		StageManager.Instance.prepareStageIndex = stageIndex;
		Program.Run("click " + Home + "Start");
		Program.Run("click " + Prep + "Start");
		TestSetup.ClosePackOffers();
		Assert.True(SceneManager.IsInStage);
	}

	[Fact]
	public void ARunsScoreDistanceGoldPickupsPropsAndSkillMoveTheDailyTasksAndTheScoreMission()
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

		int used = daily.GetByActivityIndex(3).curProcess;
		int fired = daily.GetByActivityIndex(4).curProcess;
		// The bought start prop 101 is used as the run begins, one of the uses counted by daily
		// task 3.
		PropManager.Instance.OnBuyProp(101, 1);

		JewelMgr.Instance.AddJewel(100);
		Play(102);
		// Eating one more pickup reaches the daily count: with a count of 10 and 3 done, the
		// trigger above adds 6 and this adds the tenth.
		PropManager.Instance.OnEatProp(pickups.dailyAct.extraParam);
		Program.Run("frames 1");
		string row = "Hlw3_UIRunnerWindow/Collect/CollectProp(Clone)/Row/No(Clone)";
		Assert.Equal(pickups.dailyAct.countRequest, Program.Screen().Split('\n').Count(l => l.Contains(row) && l.EndsWith("  [collect_has]")));
		Program.Run("frames 70");
		Assert.Contains("Hlw3_UIRunnerWindow/Collect/CollectSuccess(Clone)  Daily pickups collected!", Program.Screen());

		// The start prop was used as the run began; the skill button fires the skill.
		SceneManager.Instance.AddEnergy((int)SceneManager.EnergyThreshold);
		Program.Run("frames 1");
		Program.Run("click UIWindowMount/Hlw3_UIRunnerWindow/Skill/SkillProgress(Clone)/Prop");
		Assert.True(daily.GetByActivityIndex(3).curProcess > used);
		Assert.Equal(fired + 1, daily.GetByActivityIndex(4).curProcess);

		SimDriving.Instance.Die();
		Program.Run("frames 2");
		Program.Run("click UIDlgMount/Hlw3_NewReviveDlg/GiveUp");
		Program.Run("frames 60");
		Assert.False(SceneManager.IsInStage);
		SceneManager run = SceneManager.Instance;
		Assert.True(run.Distance > 0f);
		int[] got = { (int)run.StageScore_AfterBuff, (int)run.Distance, run.GoldCoinEarned };
		// Tasks 0 to 2 follow score, distance and gold as a best value capped at the finish count:
		// before 300, run 500 and finish 400 give 400.
		for (int i = 0; i < 3; i++)
			Assert.Equal(Math.Min(Math.Max(before[i], got[i]), mission.taskList[i].taskInfo.FinishCount), mission.taskList[i].GetTaskProgerss());
		Assert.True(daily.GetByActivityIndex(1).IsFinished);
		// The daily score task adds each run's score rather than keeping the best.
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
		// GetTaskIndex counts weeks from 0 and the dialog counts them from 1.
		Assert.Contains(task + "Week  Week " + (week + 1), screen);
		Assert.Contains(task + "Award  Award: ", screen);
		Assert.Matches(System.Text.RegularExpressions.Regex.Escape(task) + @"Left  (\d+d left|\d+:\d\d:\d\d\(left\))", screen);
		Program.Run("click UIDlgMount/UIWeeklyMissionDlg/Close");

		UIWindowMount.ChangeWindow(UIWindowId.Mission, Params.Factory.Create((int)MissionTag.Score));
		Program.Run("frames 1");
		ScoreTask first = ScoreMissionManager.Instance.currentMission.taskList[0].taskInfo;
		Assert.Contains("Score/Tasks/Task" + first.ID + "/Desc  " + first.Describe, Program.Screen());
		// No text is left as its raw ScoreTask_ key.
		Assert.DoesNotContain("ScoreTask_", Program.Screen());
	}
}
