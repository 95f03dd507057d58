/*
 * Outfit config. reset parses each row into a ReloadingInfo, and initDict groups the rows by role
 * into lists sorted by index. initDict must run before the lookups, since they read __dict.
 */
using Assets.Scripts.gamelogic.script;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ReloadingConfig : AbstractConfig
{
    private Dictionary<int, List<ReloadingInfo>> __dict;
    [SerializeField]
    private List<ReloadingInfo> listReInfo;

    public override void reset(List<List<string>> data)
    {
        listReInfo = new List<ReloadingInfo>();
        foreach (List<string> list in data)
        {
            listReInfo.Add(ReloadingInfo.Parse(list));
        }
    }

    protected override void generalList()
    { 
    }

    protected override void initDict()
    { 
        __dict = new Dictionary<int, List<ReloadingInfo>>();
        // With no rows the map stays empty: GetReInfo then returns null and GetRoleReInfo throws.
        if (listReInfo == null)
            return;
        foreach (ReloadingInfo info in listReInfo)
        {
            if(!__dict.ContainsKey(info.role))
            {
                __dict[info.role] = new List<ReloadingInfo>();
            }
            __dict[info.role].Add(info);
        }

        foreach(List<ReloadingInfo> list in __dict.Values)
        {
            // Sorting uses ReloadingInfo.CompareTo, which orders each role's outfits by ascending
            // index.
            list.Sort();
        }
    }

    public ReloadingInfo GetReInfo(int iRoleIndex, int index = 0)
    {
        ReloadingInfo info = null;
        if (__dict.ContainsKey(iRoleIndex))
        {
            // Returns the first outfit of that role with the given index, or null when the role or
            // the index is unknown.
            info = __dict[iRoleIndex].Find(obj => obj.index == index);
        }
        return info;
    }

    public List<ReloadingInfo> GetRoleReInfo(int iRoleIndex)
    {
        // Throws KeyNotFoundException for a role that has no rows.
        return __dict[iRoleIndex];
    }
}
