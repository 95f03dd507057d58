using UnityEngine;

/// <summary>
/// The text tip (UITipId.Text): shows the param's text for a while.
/// </summary>
public class GeneralTip : TimedTip
{
	[SerializeField]
	private UILabel lab;

	protected override bool Show(Params.Param param)
	{
		lab.text = param == null ? string.Empty : param.Getobject() as string;
		return true;
	}
}
