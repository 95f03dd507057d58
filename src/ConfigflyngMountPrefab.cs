/*
 * Maps prefab names to the prefabs in a serialized list and hands out new instances by name.
 * Deserialize must run before GetFlyingMountPrefab, which reads the map it builds.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConfigflyngMountPrefab : ScriptableObject {
    public List<GameObject> listFlyingMountPrefab;
    public Dictionary<string, GameObject> dictNamePrefab;

    public void Deserialize()
    {
        dictNamePrefab = new Dictionary<string, GameObject>();
        if (listFlyingMountPrefab != null)
        {
            foreach (GameObject go in listFlyingMountPrefab)
            {
                if (!go)
                    continue;
                // Null or destroyed entries are skipped, and when two prefabs share a name the
                // later one wins.
                dictNamePrefab[go.name] = go;
            }
        }
    }

    // 有可能会返回空
    public GameObject GetFlyingMountPrefab(string name)
    {
        GameObject flyingMountPrefab = null;
        dictNamePrefab.TryGetValue(name, out flyingMountPrefab);
        if (!flyingMountPrefab)
        {
            Debugger.LogError("Cannot find Role Prefab with name " + name);
            return null;
        }

        // Returns a fresh clone on each call, never the stored prefab.
        return GameObject.Instantiate(flyingMountPrefab) as GameObject;
    }
}
