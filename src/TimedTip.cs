using UnityEngine;

/// <summary>
/// A tip that shows its param for showTime seconds of real time; a new param restarts the time.
/// </summary>
public abstract class TimedTip : UIDisplayBase
{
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
		left = Show(param) ? showTime : 0f;
	}

	/// <summary>
	/// Fills the tip from param; false when there is nothing to show, and the tip hides at once.
	/// </summary>
	protected abstract bool Show(Params.Param param);

	void Update()
	{
		left -= RealTime.deltaTime;
		if (left <= 0f)
		{
			GetComponent<NewUITip>().Hide();
		}
	}
}
