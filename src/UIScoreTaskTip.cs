using UnityEngine;

/// <summary>
/// The score task tip (UITipId.ScoreTask): names the task just finished, with its count, for
/// showTime seconds of real time. Shown without a task it hides at once.
/// </summary>
public class UIScoreTaskTip : UIDisplayBase
{
	[SerializeField]
	private UILabel desc;

	[SerializeField]
	private UILabel progress;

	[SerializeField]
	private float showTime = 2f;

	private float left;

	protected override void Init()
	{
		GetComponent<NewUITip>().onParamChange += Refresh;
	}

	protected override void OnShow()
	{
		Refresh(GetComponent<NewUITip>().mParam);
	}

	void Refresh(Params.Param param)
	{
		IScoreTaskRecord record = param == null ? null : param.Getobject() as IScoreTaskRecord;
		if (record == null || record.IsNULL)
		{
			left = 0f;
			return;
		}
		desc.text = Localization.Get(record.taskInfo.Describe);
		progress.text = string.Format("{0}/{1}", record.GetTaskProgerss(), record.taskInfo.FinishCount);
		left = showTime;
	}

	void Update()
	{
		left -= RealTime.deltaTime;
		if (left <= 0f)
		{
			GetComponent<NewUITip>().Hide();
		}
	}
}
