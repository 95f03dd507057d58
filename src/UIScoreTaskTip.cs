using UnityEngine;

/// <summary>
/// The score task tip (UITipId.ScoreTask): names the task just finished, with its count, for a
/// while. Shown without a task it hides at once.
/// </summary>
public class UIScoreTaskTip : TimedTip
{
	[SerializeField]
	private UILabel desc;

	[SerializeField]
	private UILabel progress;

	protected override bool Show(Params.Param param)
	{
		IScoreTaskRecord record = param == null ? null : param.Getobject() as IScoreTaskRecord;
		if (record == null || record.IsNULL)
		{
			return false;
		}
		desc.text = record.taskInfo.Describe;
		progress.text = string.Format("{0}/{1}", record.GetTaskProgerss(), record.taskInfo.FinishCount);
		return true;
	}
}
