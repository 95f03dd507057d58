using System;
using UnityEngine;

/// <summary>
/// Root of a tip that UITipMount shows. A tip shown again while up gets the new param through
/// onParamChange.
/// </summary>
public class NewUITip : MonoBehaviour
{
	public UITipId id;

	public Params.Param mParam;

	public event Action<Params.Param> onParamChange;

	public void SetParam(Params.Param param)
	{
		mParam = param;
		if (onParamChange != null)
		{
			onParamChange(param);
		}
	}

	public virtual void Show()
	{
		gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}
}
