/*
 * Holds one item's static table data and builds it from a row of string columns in fixed order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 代表道具的静态信息
/// </summary>
[Serializable]
public class LotteryGoodsInfo
{
	// 表示道具在表中的index
	public int index;
	// 道具的名称 
	public string name;
	// 道具的数量 
	public int count;
	// 概率
	public int Prob;
	// 道具的类型
	public GoodsType type;
	// 道具id
	public int id;
	// 图标名称
	public string iconName;
	// 简介
	public string goodIntro;
	// 获取时候显示的简介
	public string introStr;

	/// <summary>
	/// Reads columns 0 to 8 by position, so the list needs at least nine entries; int.Parse and
	/// Enum.Parse throw on non-numeric text or an unknown type name.
	/// </summary>
	public static LotteryGoodsInfo Parse(List<string> list)
	{
		LotteryGoodsInfo good = new LotteryGoodsInfo();

		good.index = int.Parse(list[0]);
		good.name = list[1];
		good.count = int.Parse(list[2]);
		good.Prob = int.Parse(list[3]);
		good.type = (GoodsType)Enum.Parse(typeof(GoodsType), list[4]);
		good.id = int.Parse(list[5]);
		good.iconName = list[6];
		good.goodIntro = list[7];
		good.introStr = list[8];

		return good;
	}
}
