/*
 * Parses pet rows into PetInfo records and serves them by pet index and level. ConfigPet.reset
 * fills a serialized list from string rows. initDict groups that list by index and sorts each
 * group through PetInfo.CompareTo. The lookup methods read only that grouped dictionary and treat
 * a group's size as the pet's top level.
 */
using Assets.Scripts.gamelogic.script;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PetInfo : System.IComparable
{
    public int index;
	public int level;
	public string name;
    public string prefab;
    public int ScoreBuffPercent;

    public int HP = 1;
    public string IconName;

    public WorthInfo worth;

	/// <summary>
	/// Expects at least eight columns in this order: index, level, prefab, name, score buff
	/// percent, HP, icon name, and a JSON object for worth. A non-numeric value in a numeric column
	/// makes int.Parse throw.
	/// </summary>
	public static PetInfo Parse(List<string> list)
	{
        PetInfo info = new PetInfo();

        info.index = int.Parse(list[0]);
		info.level  = int.Parse(list[1]);
		info.prefab = list[2];
		info.name = list[3];
		info.ScoreBuffPercent = int.Parse(list[4]);

		info.HP = int.Parse(list[5]);
		info.IconName = list[6];

		// The as cast yields null when the decoded value is not a Hashtable, and that null is what
		// WorthInfo receives.
		Hashtable json = MiniJSON.jsonDecode(list[7]) as Hashtable;
		info.worth = new WorthInfo(json);

		return info;
	}

    public int CompareTo(object obj)
    {
        // A null or non-PetInfo argument returns 1, which places this pet after it; otherwise pets
        // order by ascending level.
        PetInfo other = obj as PetInfo;
        if (other == null)
            return 1;
        return level.CompareTo(other.level);
    }
}

//存放Pet的共有基础数据

public class ConfigPet  : AbstractConfig
{
    private Dictionary<int, List<PetInfo>> __dict;

    [SerializeField]
    private List<PetInfo> listPetInfo;
    override public void reset(List<List<string>> data)
    {
        listPetInfo = new List<PetInfo>();
        foreach(List<string> line in data)
        {
            listPetInfo.Add(PetInfo.Parse(line));
        }
    }

    override protected void initDict()
    {
        __dict = new Dictionary<int, List<PetInfo>>();
        if (listPetInfo == null)
            return;

        foreach (PetInfo info in listPetInfo)
        {
            if (!__dict.ContainsKey(info.index))
            {
                __dict[info.index] = new List<PetInfo>();
            }
            __dict[info.index].Add(info);
        }

        foreach (List<PetInfo> listInfo in __dict.Values)
        {
            // Sorting uses PetInfo.CompareTo, so each group ends up in ascending level order.
            listInfo.Sort();
        }
    }

    override protected void generalList()
    {

    }

    // 没有的情况返回null
    public PetInfo GetPetInfo(int index, int level)
    {
        PetInfo ret = null;
        if (__dict.ContainsKey(index) && level > 0)
        {
            // With four rows loaded, level 9 returns the fourth row. The row at position level-1
            // is returned whatever its own level field says.
            level = Mathf.Clamp(level, 1, __dict[index].Count);
            ret = __dict[index][level - 1];
        }
        return ret;
    }

    public int MaxLevelOfPet(int index)
    {
        int ret = 0;
        if(__dict.ContainsKey(index))
        {
            ret = __dict[index].Count;
        }
        return ret;
    }

    public bool IsPetAtMaxLevel(int index, int iCurLevel)
    {
        // An unknown index has a max level of 0, so it counts as maxed for any level of 0 or more.
        return iCurLevel >= MaxLevelOfPet(index);
    }
}
