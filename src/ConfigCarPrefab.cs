/*
 * Maps car prefab names to prefabs so a car can be spawned by name. Deserialize must run first; it
 * skips null entries and lets a later duplicate name replace an earlier one.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConfigCarPrefab : ScriptableObject {
    [Header("车子预设")]
    public List<GameObject> listCarPrefab;

    public Dictionary<string, GameObject> dictNamePrefab;

    private GameObject carPrefabPool;

    #region API

    /// <summary>
    /// 反序列化
    /// </summary>
    public void Deserialize()
    {
        dictNamePrefab = new Dictionary<string, GameObject>();
        carPrefabPool = new GameObject("CarPrefabPool");

        if (listCarPrefab != null)
        {
            foreach (var item in listCarPrefab)
            {
                if (!item)
                {
                    continue;
                    
                }

                //bind name -> prefab
                dictNamePrefab[item.name] = item;
            }//end for
        }
    }

    public GameObject GetCarPrefab(string name)
    {
        GameObject ret = null;
        // A missing name is logged and yields null; otherwise the caller gets a fresh instance,
        // not the prefab itself.
        dictNamePrefab.TryGetValue(name, out ret);

        if (ret ==null)
        {
            Debugger.LogError("Cannot find Role Prefab with name "+name);

            return null;
        }

        return Object.Instantiate(ret) as GameObject;
    }
    #endregion
}
