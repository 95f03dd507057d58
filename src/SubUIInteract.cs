/*
 * Base for serializable helpers that instantiate a sub-UI prefab from path under the junct
 * transform. Init hooks a trigger and Pruge unhooks it, so the two are called as a pair.
 * Subclasses react to an event key or to prop changes by overriding the empty callback.
 */
using UnityEngine;

[System.Serializable]
public abstract class SubUIInteract
{
	[SerializeField]
	protected string path;

	[SerializeField]
	protected Transform junct;

	public abstract void Init();

	public abstract void Pruge();

	protected SubUIInteract() { }

    /// <summary>
    /// 为销毁操作进行特殊拓展
    /// </summary>
    public virtual void OnSubUIDestroy()
    {
        
    }

	protected virtual T CreateSubUI<T>() where T : MonoBehaviour
	{
		GameObject go = Object.Instantiate(UIPrefabList.GetPrefab(path)) as GameObject;
		T sub = go.GetComponent<T>();
		// If the prefab lacks component T, the instance stays where Instantiate placed it and null
		// is returned.
		if (sub != null)
		{
			CommonFunctions.ResetTransform(go.transform, junct);
		}
		return sub;
	}

	protected virtual GameObject CreateSubUI()
	{
		GameObject go = Object.Instantiate(UIPrefabList.GetPrefab(path)) as GameObject;
		if (go != null)
		{
			CommonFunctions.ResetTransform(go.transform, junct);
		}
		return go;
	}
}

[System.Serializable]
public class SubUIInteractOnEvent : SubUIInteract
{
	[SerializeField]
	private int eventKey;

	public override void Init()
	{
		EventDispatchers.Regist(eventKey, OnEventCB);
	}

	public override void Pruge()
	{
		EventDispatchers.Remove(eventKey, OnEventCB);
	}

	/// <summary>
	/// Empty by default; subclasses override it to act when eventKey is dispatched.
	/// </summary>
	protected virtual void OnEventCB(Events.IEvent e)
	{
	}
}

[System.Serializable]
public class SubUIInteractOnProp : SubUIInteract
{
	[SerializeField]
	private Prop.Type propType;

	private PropManager mgr;

	public override void Init()
	{
		// Pruge uses this cached manager, so Init has to run before it.
		mgr = PropManager.Instance;
		mgr.RegistEvent(propType, handleOnEvent);
	}

	public override void Pruge()
	{
		mgr.RemoveEvent(propType, handleOnEvent);
	}

	protected virtual void handleOnEvent(PropInfo info)
	{
	}
}
