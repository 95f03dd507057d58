/*
 * Switches between a daily page and a score page, rebuilding the shown page each time it opens.
 * The daily page is written as plain text lines from DailyActivitySystem. Its Get and box buttons
 * claim awards, refresh the page, then hand the collected items to the award list dialog. The
 * score page destroys its previous task rows and clones the hidden template once per non-empty
 * task record of the current score mission.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The Mission window (UIWindowId.Mission), opened on a page by its MissionTag param: the daily
/// tasks with today's progress, Get for the finished ones and the activeness boxes; or the score
/// mission with one TaskPrefab row per task. Home goes back to the Home window.
/// </summary>
public class Hlw3_MissionWindow : UIDisplayBase
{
	[SerializeField]
	private GameObject dailyPage;

	[SerializeField]
	private UILabel dailyTasks;

	[SerializeField]
	private UILabel activeness;

	[SerializeField]
	private GameObject btnGet;

	[SerializeField]
	private GameObject btnBox;

	[SerializeField]
	private GameObject scorePage;

	[SerializeField]
	private UILabel missionLev;

	[SerializeField]
	private TaskPrefab taskTemplate;

	[SerializeField]
	private Transform taskJunct;

	[SerializeField]
	private GameObject btnDaily;

	[SerializeField]
	private GameObject btnScore;

	[SerializeField]
	private GameObject btnHome;

	private readonly List<TaskPrefab> tasks = new List<TaskPrefab>();

	protected override void Init()
	{
		// The template stays hidden so that only its clones, activated in RefreshScore, appear.
		taskTemplate.gameObject.SetActive(false);
		UIEventListener.Get(btnDaily).onClick = delegate { ShowPage(MissionTag.Daily); };
		UIEventListener.Get(btnScore).onClick = delegate { ShowPage(MissionTag.Score); };
		UIEventListener.Get(btnHome).onClick = delegate { UIWindowMount.ChangeWindow(UIWindowId.Home, null); };
		UIEventListener.Get(btnGet).onClick = delegate { GetDailyAwards(); };
		UIEventListener.Get(btnBox).onClick = delegate { GetBoxes(); };
	}

	protected override void OnShow()
	{
		Params.Param param = GetComponent<NewUIWindow>().mParam;
		// A null param, or any int other than MissionTag.Score, opens the daily page.
		ShowPage(param != null && param.GetInt() == (int)MissionTag.Score ? MissionTag.Score : MissionTag.Daily);
	}

	void ShowPage(MissionTag tag)
	{
		// Every tag except Score counts as the daily page.
		dailyPage.SetActive(tag != MissionTag.Score);
		scorePage.SetActive(tag == MissionTag.Score);
		if (tag == MissionTag.Score)
		{
			RefreshScore();
		}
		else
		{
			RefreshDaily();
		}
	}

	void RefreshDaily()
	{
		DailyActivitySystem daily = DailyActivitySystem.Instance;
		StringBuilder text = new StringBuilder();
		// Each activity becomes one line. Activity 3 at 2 of 5 reads "3: <type> 2/5", and a null
		// record reads "3: [taken]".
		foreach (int index in daily.getActivityList())
		{
			DailyActivityRecord record = daily.GetByActivityIndex(index);
			if (text.Length > 0)
			{
				text.Append('\n');
			}
			text.Append(index).Append(": ");
			if (record == null)
			{
				text.Append("[taken]");
				continue;
			}
			text.Append(record.dailyAct.type).Append(' ').Append(record.curProcess).Append('/').Append(record.dailyAct.countRequest);
		}
		dailyTasks.text = text.ToString();
		activeness.text = string.Format("{0}/{1}", daily.curActiveness, daily.totalActiveness);
		// Get shows only while GetFinishedCount reports at least one finished task.
		btnGet.SetActive(daily.GetFinishedCount() > 0);
		btnBox.SetActive(NextBox() > 0);
	}

	void GetDailyAwards()
	{
		DailyActivitySystem daily = DailyActivitySystem.Instance;
		List<BaseItem> items = new List<BaseItem>();
		foreach (int index in daily.getActivityList())
		{
			DailyActivityRecord record = daily.GetByActivityIndex(index);
			// Null records and unfinished tasks are skipped; only reached counts are claimed.
			if (record != null && record.curProcess >= record.dailyAct.countRequest)
			{
				items.Add(daily.GetAward(index));
			}
		}
		ShowAwards(items);
	}

	/// <summary>
	/// The first box whose activeness is reached and that was not taken, 0 when none.
	/// </summary>
	int NextBox()
	{
		ConfigDailyActBox boxes = Global.Instance.configList.configDailyBox;
		// Box numbers run from 1 to list.Count and go as they are to HasGotBox and the config
		// indexer.
		for (int i = 1; i <= boxes.list.Count; i++)
		{
			if (!DailyActivitySystem.Instance.HasGotBox(i) && DailyActivitySystem.Instance.curActiveness >= boxes[i].activeness)
			{
				return i;
			}
		}
		return 0;
	}

	void GetBoxes()
	{
		List<BaseItem> items = new List<BaseItem>();
		// NextBox is asked again after each claim. The loop ends only once GetBoxAward makes
		// HasGotBox true for the claimed box.
		for (int box = NextBox(); box > 0; box = NextBox())
		{
			items.AddRange(DailyActivitySystem.Instance.GetBoxAward(box));
		}
		ShowAwards(items);
	}

	void ShowAwards(List<BaseItem> items)
	{
		// The page refreshes even when nothing was claimed; the dialog opens only for a non-empty
		// item list.
		RefreshDaily();
		if (items.Count > 0)
		{
			UIDlgMount.ShowDlg(UIDlgId.AwardInfoListDlg, Params.Factory.Create(new Tuple<List<BaseItem>, System.Action>(items, null)));
		}
	}

	void RefreshScore()
	{
		ScoreMissionManager.MissionProgress progress = ScoreMissionManager.Instance.currentMission;
		missionLev.text = progress.CurrentScoreMission.ID.ToString();
		// The tasks list holds only clones, so destroying them never touches the template.
		foreach (TaskPrefab task in tasks)
		{
			Destroy(task.gameObject);
		}
		tasks.Clear();
		foreach (IScoreTaskRecord record in progress.taskList)
		{
			// Records flagged IsNULL get no row.
			if (record.IsNULL)
			{
				continue;
			}
			TaskPrefab task = CommonFunctions.CreateGO(taskTemplate);
			CommonFunctions.ResetTransform(task.transform, taskJunct);
			task.name = "Task" + record.taskInfo.ID;
			task.gameObject.SetActive(true);
			task.SetParam(record);
			tasks.Add(task);
		}
	}
}
