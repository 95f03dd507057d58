using UnityEngine;

/// <summary>
/// The text tip (UITipId.Text): shows the param's text for showTime seconds of real time; new
/// text restarts the time.
/// </summary>
public class GeneralTip : UIDisplayBase
{
	[SerializeField]
	private UILabel lab;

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
		lab.text = param == null ? string.Empty : param.Getobject() as string;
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
