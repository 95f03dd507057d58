/*
 * Builds the weekly collect dialog. It clones one of three UIWeeklyTask templates per task under
 * junct and binds each clone to its index. It then stacks the rows vertically and places the up
 * and down markers around them. The templates stay inactive. The activity state picks all past
 * (1), all expected (-1), or a per-week mix.
 */
using UnityEngine;
using System;

public class UIWeeklyTaskDlg : UIDisplayBase 
{
	[SerializeField]UIWeeklyTask except;
	[SerializeField]UIWeeklyTask goingOn;
	[SerializeField]UIWeeklyTask past;

	[SerializeField]Transform junct;

	[SerializeField]Transform up;
	[SerializeField]Transform down;
	[SerializeField]int upOff = 100;
	[SerializeField]int downOff = 30;

	protected override void Init ()
	{
		except.gameObject.SetActive (false);
		goingOn.gameObject.SetActive (false);
		past.gameObject.SetActive (false);
		var taskCount = WeeklyCollectSystem.Instance.TaskCount;
		// With no tasks nothing is created or positioned.
		if (taskCount <= 0) {
			return;
		}
		var tasks = new UIWeeklyTask[taskCount];
		int stat = WeeklyCollectSystem.Instance.time.GetActivityState ();
		if (stat == 1) {// End
			CreateAllPast (tasks);
		}
			else if (stat == -1) {//Qian
			CreateAllExcepts (tasks);
		} else {// Normal
			CreateNormal (tasks);
		}
		ResetPos (tasks);
	}

	void CreateAllExcepts(UIWeeklyTask[] tasks)
	{
		for (int index = 0; index < WeeklyCollectSystem.Instance.TaskCount; index ++) {
			var task = CommonFunctions.CreateGO(except);
			CommonFunctions.ResetTransform(task.transform, junct);
			task.SetParam(index);
			tasks [index] = task;
		}
	}

	void CreateAllPast(UIWeeklyTask[] tasks)
	{
		for (int index = 0; index < WeeklyCollectSystem.Instance.TaskCount; index ++) {
			var task = CommonFunctions.CreateGO(past);
			CommonFunctions.ResetTransform(task.transform, junct);
			task.SetParam(index);
			tasks [index] = task;
		}
	}

	void CreateNormal(UIWeeklyTask[] tasks)
	{
		// span is elapsed time since the start, reduced by a week per task: negative means not
		// begun, under 7 days current, else passed. E.g. 10 days in: task 0 past, task 1 going on,
		// task 2 expected.
		TimeSpan span = WeeklyCollectSystem.Instance.time.GetTimeSpan (DateTime.Now);
		var intervalSpan = new TimeSpan(7, 0, 0, 0);
		for (int index = 0; index < WeeklyCollectSystem.Instance.TaskCount; index ++) 
		{
			UIWeeklyTask template = null;
			if(span.TotalSeconds < 0)
			{
				template = except;
			}
			else if(span.Days < 7)
			{
				template = goingOn;
			}
			else
			{
				template = past;
			}
			var task = CommonFunctions.CreateGO(template);
			CommonFunctions.ResetTransform(task.transform, junct);
			task.SetParam(index);
			tasks [index] = task;
			span -= intervalSpan;
		}
	}

	void ResetPos(UIWeeklyTask[] tasks)
	{
		// Rows stack top to bottom centred on zero: each sits half its height below the previous
		// one's bottom, shifted up by half the total. E.g. heights 100 and 60: total 160, centre
		// 80, positions 30 and -50.
		int height = 0;
		for (int index = 0; index < tasks.Length; index ++) {
			height += tasks[index].heigh;
		}
		int centerY = height / 2;
		
		
		int off = 0;
		for (int index = 0; index < tasks.Length; index ++) {
			off -= tasks[index].heigh / 2;
			tasks[index].transform.localPosition = Vector3.up * (off + centerY);
			tasks[index].gameObject.SetActive(true);
			off -= tasks[index].heigh / 2;
		}
		
		// The up marker sits upOff above the top edge, and down sits downOff below the bottom
		// edge.
		up.localPosition = Vector3.up * (upOff + centerY);
		down.localPosition = Vector3.up * (-centerY - downOff);
	}

	public void handleOnClose()
	{
		GameObject.Destroy (gameObject);
	}
}
