using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The road piece prefabs of the runner, found by name.
/// </summary>
public class RoadPrefabConfig : ScriptableObject
{
    public List<GameObject> listRoadPrefab;

    public Dictionary<string, GameObject> dictNamePrefab;

    /// <summary>
    /// Builds the name index; null entries are skipped and a later duplicate name wins.
    /// </summary>
    public void Deserialize()
    {
        dictNamePrefab = new Dictionary<string, GameObject>();
        if (listRoadPrefab != null)
        {
            foreach (GameObject prefab in listRoadPrefab)
            {
                if (!prefab) continue;
                dictNamePrefab[prefab.name] = prefab;
            }
        }
    }
}
