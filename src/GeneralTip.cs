using UnityEngine;

/// <summary>
/// The text tip (UITipId.Text): shows the param's text for a while; a tip shown with no param
/// (the accelerate and beaten-boss tips) shows its view's own text.
/// </summary>
public class GeneralTip : TimedTip
{
	[SerializeField]
	private UILabel lab;

	protected override bool Show(Params.Param param)
	{
		if (param != null)
		{
			lab.text = param.Getobject() as string;
		}
		return true;
	}
}
