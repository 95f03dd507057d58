/*
 * Asset that holds outfit prefabs. Deserialize builds a name-to-prefab map from the list, and
 * GetReloadingPrefab instantiates a fresh copy by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReloadingList : ScriptableObject
{
	[Header("保存对换装角色的引用")]
	public List<GameObject> listReloadingPrefab;

	public Dictionary<string, GameObject> dictNamePrefab;

	GameObject ReloadingPrefabPool; // 对象池，没有使用

	public void Deserialize()
	{
		dictNamePrefab = new Dictionary<string, GameObject>();

		// Each call to Deserialize creates another empty scene object for this field.
		ReloadingPrefabPool = new GameObject("ReloadingPrefabPool");

		if (listReloadingPrefab != null)
		{
			foreach (GameObject prefab in listReloadingPrefab)
			{
				// Null entries are skipped, and when two prefabs share a name the later one wins.
				if (!prefab) continue;

				dictNamePrefab[prefab.name] = prefab;
			}
		}
	}

    GameObject InstantiateObject(Object obj)
	{
        return GameObject.Instantiate(obj) as GameObject;
	}

	/// <summary>
	/// 根据名字获得客户端预置的换装
	/// </summary>
	/// <param name="name">换装的名字</param>
	/// <returns></returns>
	public GameObject GetReloadingPrefab(string name)
	{        
		GameObject obj;
		// Deserialize must have run first, since the map is built there.
		dictNamePrefab.TryGetValue(name, out obj);
		// A missing name or a destroyed prefab logs an error and returns null.
		if (!obj)
		{
            Debugger.LogError("Cannot find Reloading Prefab with name " + name);
			return null;
		}
        return GameObject.Instantiate(obj) as GameObject ;
	}
}
