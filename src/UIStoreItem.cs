using UnityEngine;

/// <summary>
/// Abstract restatement of UIStoreItemHeigh so subclasses must supply height, position and
/// visibility.
/// </summary>
public abstract class UIStoreItem : UIStoreItemHeigh
{
	public abstract int Heigh
	{
		get;
	}

	public abstract void SetPosition(Vector3 pos);

	public abstract void SetItemActive(bool active);

	public virtual void OnRefresh()
	{
	}
}
