/*
 * Describes one train as a locomotive plus weighted body prefabs; slot 0 returns the locomotive
 * and later slots draw a body by weight.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class TrainList
{
    [Header("车头Prefab")]
    public GameObject locomotive;
    [Header("概率")]
    public int Odd = 100;

    [NonSerialized]
    public int BodyTotalOdd;

    [Header("车身Prefab列表")]
    public List<TrainPart> listBody;

    /// <summary>
    /// 根据index去选取该Train上面的对应的子物体
    /// </summary>
    /// <returns>对应的Prefab，找不到则返回null</returns>
    /// <param name="idx">Index.</param>
    public GameObject ChooseATrainPart(int idx)
    {
        if (idx == 0)
        { return locomotive; }

        // 从[0，TotalOdd)随机一个数，比如150，看分布在哪一块
        int odd = UnityEngine.Random.Range(0, BodyTotalOdd);

        // Subtracts each weight in turn; with weights 100 and 50 and BodyTotalOdd 150, a draw of
        // 120 passes the first (120 - 100 = 20) and returns the second.
        foreach (TrainPart element in listBody)
        {
            if (odd < element.Odd)
            {
                return element.prefab;
            }
            else
            {
                odd -= element.Odd;
            }
        }
        return null; // 正<0的出现不了
    }
}
