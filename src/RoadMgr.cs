using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Road clip prefabs by clip name, loaded from Resources/RoadClip/ once and kept.
/// </summary>
public class RoadMgr
{
	public const string Folder = "RoadClip/";

	Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	public GameObject FetchRoadPrefab(string clipName)
	{
		GameObject prefab;
		if (!prefabs.TryGetValue(clipName, out prefab) || prefab == null)
		{
			prefab = Resources.Load<GameObject>(Folder + clipName);
			if (prefab == null)
			{
				Debugger.LogError("road clip prefab missing: " + clipName);
				return null;
			}
			prefabs[clipName] = prefab;
		}
		return prefab;
	}
}
