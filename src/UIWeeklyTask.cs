/*
 * Renders one week's row of the weekly collect activity for task mIndex. SetParam checks the index
 * against TaskCount and calls Refresh. Refresh always sets the week label, collect icon and
 * finished mark, then acts by the prefab's mState. Expect shows the target; GoingOn shows award,
 * progress, icon and countdown; Pase shows award and progress, with the icon only when finished.
 * Update then counts the remaining time down each frame.
 */
using UnityEngine;
using System;


public class UIWeeklyTask : UIDisplayBase 
{
	public enum State
	{
		Expect,
		GoingOn,
		Pase,
	}

	/// <summary>
	/// Fixed per prefab in the inspector; the dialog chooses which prefab to clone.
	/// </summary>
	[SerializeField]State mState;

	[SerializeField]UIWidget self;
	//收集物图标
	[SerializeField]UISprite  collectIcon;
	//周
	[SerializeField]UILabel weekLab;
	//当前怎样就给怎样的奖励
	[SerializeField]UILabel desc;
	[SerializeField]UILabel procLab;
	//已完成状态
	[SerializeField]UISprite hasFinish;
	//奖励图标
	[SerializeField]UISprite icon;
	[Serializable]
	public class GoingOnWidgets
	{
		//进度条
		public UIProgressBar progressBar;
		//剩余时间
		public UILabel leftTime;
	}
	[SerializeField]GoingOnWidgets goingOn;


	int mIndex;
	public int heigh{ get { return self.height; } }
	public void SetParam(int index)
	{
		if (index < 0  ||  index >= WeeklyCollectSystem.Instance.TaskCount) 
		{
			Debugger.LogError("error index : " + index);
			return;
		}
		mIndex = index;

		Refresh();
	}

	void Refresh()
	{
		RefreshWeeks();
		RefreshCollectIcon();
		bool hasFinish = RefreshFinish();
		switch (mState) 
		{
		case State.Expect:
			RefreshTarget();
			break;
		case State.GoingOn:
			RefreshAwardLab();
			RefreshProgressLab();
			RefreshIcon();
			RefreshGoingOn();
			break;
		case State.Pase:
			RefreshAwardLab();
			RefreshProgressLab();
			if(hasFinish)
				RefreshIcon();
			break;
		}
	}

	void RefreshWeeks()
	{
		// Week keys are one-based: index 0 reads WeeklyCollectDlg_week1.
		weekLab.text = Localization.Get("WeeklyCollectDlg_week" + (mIndex + 1));
	}

	void RefreshCollectIcon()
	{
		var mission = WeeklyCollectSystem.Instance.Tasks [mIndex];
		if (mission == null) {
			Debugger.LogError("error mIndex : " + mIndex);
			return;
		}
		var info = PropManager.Instance.getPoppInfo (mission.i1);
		if (info == null) {
			Debugger.LogError("error propIndex : " + mission.i1);
			return;
		}
		collectIcon.spriteName = info.PropIconName;
	}

	void RefreshAwardLab()
	{
        var award = WeeklyCollectSystem.Instance.Awards[mIndex];
		var info = PropManager.Instance.getPoppInfo (award.id);
		if (info == null) {
			Debugger.LogError("error award : " + award);
			return;
		}
		// The amount shown is the prop's PropValue times the award count, e.g. value 10 and num 3
		// give 30.
		desc.text = string.Format(Localization.Get("WeeklyCollectDlg_award"), info.PropValue * award.num, info.PropName);
	}


	void RefreshProgressLab()
	{
		var mission = WeeklyCollectSystem.Instance.Tasks [mIndex];
		var progress = WeeklyCollectSystem.Instance.TaskRecord [mIndex];
		procLab.text = string.Format("{0}/{1}", progress, mission.i2);
	}

	void RefreshTarget()
	{
		var mission = WeeklyCollectSystem.Instance.Tasks [mIndex];
		procLab.text = string.Format(Localization.Get("WeeklyCollectDlg_target"), mission.i2);
	}

	/// <summary>
	/// Refresh event status and return success or fail.
	/// </summary>
	bool RefreshFinish()
	{
		var mission = WeeklyCollectSystem.Instance.Tasks [mIndex];
		var progress = WeeklyCollectSystem.Instance.TaskRecord [mIndex];
		// Finished once the record reaches the target i2, e.g. 5 of 5.
		var success = progress >= mission.i2;
		hasFinish.enabled = success;
		return success;
	}

	void RefreshIcon()
	{
        var award = WeeklyCollectSystem.Instance.Awards[mIndex];
		var info = PropManager.Instance.getPoppInfo (award.id);
		icon.spriteName = info.PropIconName;
	}

	void RefreshGoingOn()
	{
		var mission = WeeklyCollectSystem.Instance.Tasks [mIndex];
		var progress = WeeklyCollectSystem.Instance.TaskRecord [mIndex];
		// Fraction of the target collected, e.g. 3 of 5 gives 0.6.
		goingOn.progressBar.value = (float)progress / (float)mission.i2;
		var time = WeeklyCollectSystem.Instance.time;
		System.TimeSpan span = time.GetTimeSpan (DateTime.Now);
		// span is time since the activity start and day its whole weeks; subtracting (day+1)*7
		// days and negating leaves the time to the end of the current week, e.g. 9 days in gives
		// 14 − 9 = 5 days.
		int day = span.Days / 7;
		span -= new TimeSpan((day + 1) * 7 ,0 ,0 ,0);
		span = -span;
		spanTime = span;
		UpdateTime ();
	}

	void UpdateTime()
	{
		// More than one day left shows whole days; otherwise hours:minutes:seconds, using
		// TotalHours so 1 day 3 hours reads 27:00:00.
		if (spanTime.Days > 1) {
			goingOn.leftTime.text = spanTime.Days.ToString() + Localization.Get("WeeklyCollectDlg_left_day");
		} else {
			goingOn.leftTime.text = string.Format("{0}:{1:D2}:{2:D2}{3}", (int)spanTime.TotalHours, spanTime.Minutes, spanTime.Seconds, Localization.Get("WeeklyCollectDlg_left_time"));
		}
	}

	/// <summary>
	/// MinValue keeps Update idle until RefreshGoingOn sets a real span.
	/// </summary>
	TimeSpan spanTime = TimeSpan.MinValue;
	void Update()
	{
		// Counts down by RealTime.deltaTime; once below zero it shows zeros, and later frames
		// return here.
		if (spanTime.TotalSeconds <= 0)
			return;
		spanTime -= TimeSpan.FromSeconds (RealTime.deltaTime);
		if (spanTime.TotalSeconds < 0) {
			goingOn.leftTime.text = "00:00:00" + Localization.Get("WeeklyCollectDlg_left_time");
			return;
		}
		UpdateTime ();
	}
}
