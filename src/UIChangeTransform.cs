/*
 * UI component that, while shown, registers itself by name with UIChangeTransSystem so its target
 * transform can be reset against this object's transform. Without a target, it does nothing.
 */
using UnityEngine;

public class UIChangeTransform : UIDisplayBase
{
	[SerializeField]
	Transform _target = null;
	public Transform target
	{
		get
		{
			return _target;
		}
	}

	void Awake()
	{
	}

	public void Reset()
	{
		if(_target == null)
		{
			return;
		}
		CommonFunctions.ResetTransform(_target,transform);
	}
	protected override void OnShow()
	{
		if(_target == null)
		{
			return;
		}
		UIChangeTransSystem.Instance.Regist(this);
	}

	protected override void OnHide()
	{
		if(_target == null)
		{
			return;
		}
		UIChangeTransSystem.Instance.Remove(this);
	}
	
}
