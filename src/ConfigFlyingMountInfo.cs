/*
 * Holds flying mount rows as FlyingMountInfo records and answers lookups by mount index and level.
 * reset parses raw string rows into a serialized list. initDict groups that list by index into
 * per-index lists sorted by level. Every lookup reads only that dictionary, so initDict must run
 * after the list is filled.
 */
using Assets.Scripts.gamelogic.script;
using UnityEngine;
using System.Collections.Generic;

public class ConfigFlyingMountInfo : AbstractConfig
{
    private Dictionary<int, List<FlyingMountInfo>> _dict;

    [SerializeField]
    private List<FlyingMountInfo> listFlyingMountInfo;

    override public void reset(List<List<string>> data)
    {
        listFlyingMountInfo = new List<FlyingMountInfo>();
        foreach (List<string> line in data)
        {
            listFlyingMountInfo.Add(FlyingMountInfo.Parse(line));
        }
    }

    override protected void initDict()
    {
        _dict = new Dictionary<int, List<FlyingMountInfo>>();
        if (listFlyingMountInfo == null)
            return;

        foreach (FlyingMountInfo info in listFlyingMountInfo)
        {
            if (!_dict.ContainsKey(info.index))
            {
                _dict[info.index] = new List<FlyingMountInfo>();
            }
            _dict[info.index].Add(info);
        }

        foreach (List<FlyingMountInfo> listInfo in _dict.Values)
        {
            // The sort is ascending by level, so list position n-1 serves level n. List.Sort is
            // not stable, so rows that share a level may come out in any order.
            listInfo.Sort(delegate(FlyingMountInfo a, FlyingMountInfo b)
            {
                return a.level.CompareTo(b.level);
            });
        }

    }

    override protected void generalList()
    {

    }

    // 没有的情况返回null
    public FlyingMountInfo GetFlyingMountInfo(int index, int level)
    {
        FlyingMountInfo ret = null;
        if (_dict.ContainsKey(index) && level > 0)
        {
            // The level is used as a position and is not matched against the level field. With 3
            // rows, level 5 clamps to 3 and returns the last row, while level 0 or below has
            // already returned null.
            level = Mathf.Clamp(level, 1, _dict[index].Count);
            ret = _dict[index][level - 1];
        }
        return ret;
    }

    public int MaxLevelOfFlyingMount(int index)
    {
        int ret = 0;
        if (_dict.ContainsKey(index))
        {
            ret = _dict[index].Count;
        }
        return ret;
    }

    public bool IsFlyingMountMaxLevel(int index, int iCurLevel)
    {
        return iCurLevel >= MaxLevelOfFlyingMount(index);
    }
}
