/*
 * Holds one level of a flying mount, parsed from a table row the same way as CarInfo but without
 * the gold buff column.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

// 飞行器
[Serializable]
public class FlyingMountInfo
{
    public int index;
    public int level;
    public string name;
    public string prefab;
    public int ScoreBuffPercent;
    public string IconName;
    public WorthInfo worth;
    public int fightBuff;
    public int HP = 1;

    public static FlyingMountInfo Parse(List<string> list)
    {
        FlyingMountInfo flyingMountInfo = new FlyingMountInfo();
       
        // The column order is index, level, prefab, name, score buff, HP, icon, JSON worth, fight
        // buff; a negative fight buff becomes 0.
        flyingMountInfo.index = int.Parse(list[0]);
        flyingMountInfo.level = int.Parse(list[1]);
        flyingMountInfo.prefab = list[2];
        flyingMountInfo.name = list[3];
        flyingMountInfo.ScoreBuffPercent = int.Parse(list[4]);
        flyingMountInfo.HP = int.Parse(list[5]);
        flyingMountInfo.IconName = list[6];

        var temp = MiniJSON.jsonDecode(list[7]) as Hashtable;
        flyingMountInfo.worth = new WorthInfo(temp);
        flyingMountInfo.fightBuff = int.Parse(list[8]) < 0 ? 0 : int.Parse(list[8]);
        return flyingMountInfo;
    }
}
