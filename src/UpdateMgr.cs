using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Calls Update once a frame on plain objects that registered, from a component on the Global
/// object.
/// </summary>
public class UpdateMgr : MonoBehaviour
{
	static List<IUpdate> list = new List<IUpdate>();

	public static void Regist(IUpdate item)
	{
		// The Global object carries the component that runs the list.
		Global.FindSingInstance();
		if (item != null && !list.Contains(item))
		{
			list.Add(item);
		}
	}

	public static void Remove(IUpdate item)
	{
		list.Remove(item);
	}

	void Update()
	{
		foreach (IUpdate item in list.ToArray())
		{
			item.Update();
		}
	}
}
