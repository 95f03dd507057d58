using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The role catalog: every role's description and the role model prefabs, found by name.
/// </summary>
public class RoleList : ScriptableObject
{
    public List<RoleInfo> listRoleInfo;
    public List<GameObject> listRolePrefab;

    public Dictionary<string, GameObject> dictNamePrefab;

    GameObject rolePrefabPool;
    Dictionary<string, GameObject> pooled = new Dictionary<string, GameObject>();

    /// <summary>
    /// Builds the name index; null entries are skipped and a later duplicate name wins.
    /// </summary>
    public void Deserialize()
    {
        dictNamePrefab = new Dictionary<string, GameObject>();
        if (listRolePrefab != null)
        {
            foreach (GameObject prefab in listRolePrefab)
            {
                if (!prefab) continue;
                dictNamePrefab[prefab.name] = prefab;
            }
        }
    }

    /// <summary>
    /// Makes one hidden copy of each role model ahead of time, so the first GetRolePrefab of a
    /// role costs nothing.
    /// </summary>
    public void InitPoolObjects()
    {
        if (dictNamePrefab == null) Deserialize();
        if (!rolePrefabPool)
        {
            rolePrefabPool = new GameObject("RolePrefabPool");
            pooled.Clear();
        }
        foreach (var kv in dictNamePrefab)
        {
            GameObject copy;
            if (pooled.TryGetValue(kv.Key, out copy) && copy) continue;
            copy = Instantiate(kv.Value) as GameObject;
            copy.SetActive(false);
            copy.transform.parent = rolePrefabPool.transform;
            pooled[kv.Key] = copy;
        }
    }

    /// <summary>
    /// A new copy of the named model (the pooled one when there is one), owned by the caller; null
    /// for an unknown name.
    /// </summary>
    public GameObject GetRolePrefab(string name)
    {
        if (dictNamePrefab == null) Deserialize();
        GameObject obj;
        if (name != null && pooled.TryGetValue(name, out obj) && obj)
        {
            pooled.Remove(name);
            obj.transform.parent = null;
            return obj;
        }
        if (name == null || !dictNamePrefab.TryGetValue(name, out obj) || !obj)
        {
            Debugger.LogError("Cannot find Role Prefab with name " + name);
            return null;
        }
        return Instantiate(obj) as GameObject;
    }
}
