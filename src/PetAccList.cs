using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class GuideItem {
    public GuideId id;
    public List<GuideCmd> cmdList;
}

public class PetAccList : ScriptableObject
{
    [Header("保存对饰品、宠物的引用")]
    public List<GameObject> listPetAccPrefab;
    
    public Dictionary<string, GameObject> dictNamePrefab;
    private GameObject rolePrefabPool;

    /// <summary>
    /// Must run before GetRolePrefab, which reads the name lookup built here; each call also
    /// creates a new pool object.
    /// </summary>
    public void Deserialize()
    {
        dictNamePrefab = new Dictionary<string, GameObject>();
        rolePrefabPool = new GameObject("PetAccPrefabPool");

        if (listPetAccPrefab != null)
        {
            foreach (GameObject rolePrefab in listPetAccPrefab)
            {
                if (rolePrefab == null) continue;

                // Null entries are skipped; a later prefab with the same name replaces an earlier
                // one.
                dictNamePrefab[rolePrefab.name] = rolePrefab;
            }
        }
    }

    private GameObject InstantiateObject(Object obj)
    {
        return Instantiate(obj) as GameObject;
    }

    public GameObject GetRolePrefab(string name)
    {
        GameObject rolePrefab = null;
        dictNamePrefab.TryGetValue(name, out rolePrefab);

        // Unity's truth test treats a missing key and a destroyed prefab alike as not found.
        if (!rolePrefab)
        {
            Debugger.LogError("Cannot find Role Prefab with name " + name);
            return null;
        }

        // Returns a new instance, not the stored prefab.
        return Instantiate(rolePrefab) as GameObject;
    }
}
