/*
 * Turns rows of the car table into CarInfo records and groups them by car index, so each level of
 * a car can be looked up. reset parses every row. initDict groups the rows by index and sorts each
 * group by level. GetCarInfo then clamps the requested level into that group.
 */
using Assets.Scripts.gamelogic.script;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class CarInfo : IComparable
{
    public int index;
    public int level;
    public string name;
    public string prefab;
    public int GoldCoinBuffPercent;
    public int ScoreBuffPercent;
    public string IconName;
    public WorthInfo worth;
    public int fightBuff;

    /// <summary>
    /// The column order is fixed: index, level, prefab, name, gold buff, score buff, HP, icon, JSON
    /// worth, fight buff; a negative fight buff is stored as 0.
    /// </summary>
    public static CarInfo Parse(List<string> list)
    {
        CarInfo carInfo = new CarInfo();
       
        carInfo.index = int.Parse(list[0]);
        carInfo.level = int.Parse(list[1]);
        carInfo.prefab = list[2];
        carInfo.name = list[3];
        carInfo.GoldCoinBuffPercent = int.Parse(list[4]);
        carInfo.ScoreBuffPercent = int.Parse(list[5]);
		carInfo.HP = int.Parse(list[6]);
        carInfo.IconName = list[7];

        var temp = MiniJSON.jsonDecode(list[8]) as Hashtable;
        carInfo.worth = new WorthInfo(temp);
        carInfo.fightBuff = int.Parse(list[9]) < 0 ? 0 : int.Parse(list[9]);
        return carInfo;
    }

    #region IComparable implementation

    /// <summary>
    /// Orders by index only, so two levels of the same car compare equal.
    /// </summary>
    public int CompareTo(object obj)
    {
        var b = obj as CarInfo;
        if (index > b.index)
            return 1;
        return (index == b.index) ? 0 : -1;
    }

    #endregion
    public int HP = 1;
}

/*
 * 承载车子车辆parser类
 */
public class ConfigCarData:AbstractConfig
{
	private Dictionary<int, List<CarInfo>> __dict;
	[SerializeField]
	private List<CarInfo> listCarInfo;



	public override void reset (List<List<string>> data)
	{
		listCarInfo = new List<CarInfo>();

		foreach(List<string> item in data)
		{
			listCarInfo.Add(CarInfo.Parse(item));
		}
	}

    protected override void initDict()
    {
		__dict = new Dictionary<int, List<CarInfo>>();
		if (listCarInfo == null)
			return;
		foreach(CarInfo item in listCarInfo)
		{
			if(!__dict.ContainsKey(item.index))
			{
				__dict[item.index] = new List<CarInfo>();
				
			}
			__dict[item.index].Add(item);
			
		}
		
		//sort a little for each list
		foreach(List<CarInfo> item in __dict.Values)
		{
			// Sorting makes list position follow level order, which GetCarInfo relies on.
			item.Sort((a,b)=>{
				return a.level.CompareTo(b.level);
			});
		}
    }

    //如果可能 保存一份列表
    protected override void generalList()
    {

    }

	public CarInfo GetCarInfo(int index, int level)
	{
		CarInfo ret = null;
		if(__dict.ContainsKey(index)
		   &&level>0)
		{//正确
			// Level 1 maps to position 0. With three levels, a request for level 5 clamps to 3 and
			// returns the last row; level 0 or an unknown index returns null.
			level = Mathf.Clamp(level, 1, __dict[index].Count);
            ret = __dict[index][level - 1];
		}
		
		return ret;
	}

    public int MaxLevelOfCar(int index)
    {
        int ret = 0;
        if (__dict.ContainsKey(index))
        {//正确
            ret = __dict[index].Count;
        }

        return ret;
    }

    public bool IsCarAtMaxLevel(int index, int iCurLevel)
    {
        // An unknown index has a max level of 0, so it counts as maxed.
        return iCurLevel >= MaxLevelOfCar(index);
    }
}
