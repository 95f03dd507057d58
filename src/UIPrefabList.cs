using UnityEngine;

/// <summary>
/// Finds UI prefabs by their path under Resources.
/// </summary>
public static class UIPrefabList
{
	/// <summary>
	/// The prefab template at path, or null (logged) when there is none.
	/// </summary>
	public static GameObject GetPrefab(string path)
	{
		GameObject prefab = Resources.Load<GameObject>(path);
		if (prefab == null)
		{
			Debugger.LogError("UI prefab not found: " + path);
		}
		return prefab;
	}

	/// <summary>
	/// An inactive copy of the prefab at path under parent, named after the prefab (null when there
	/// is none): the caller hands it its param, then activates it, so Awake and OnEnable see the
	/// param.
	/// </summary>
	public static GameObject Create(string path, Transform parent)
	{
		GameObject prefab = GetPrefab(path);
		if (prefab == null)
		{
			return null;
		}
		bool active = prefab.activeSelf;
		prefab.SetActive(false);
		GameObject go = Object.Instantiate(prefab) as GameObject;
		prefab.SetActive(active);
		go.name = prefab.name;
		CommonFunctions.ResetTransform(go.transform, parent);
		return go;
	}
}
