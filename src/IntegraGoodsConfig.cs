/*
 * Turns table rows of string columns into goods records and looks them up by their index column.
 * reset parses each row into the serialized list, and initDict then builds the lookup dictionary
 * from that list. GetGoodsInfo only sees rows that were in the list when initDict last ran.
 */
using Assets.Scripts.gamelogic.script;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Timers;

[System.Serializable]
public class IntegraGoodsInfo {
	public int index;
	public string name;
	public int count;
	public int cost;
	public GoodsType type;
	public int id;
	public string iconName;

	/// <summary>
	/// Columns are read by position: index, name, count, cost, type name, id, icon name. A
	/// non-numeric number column or an unknown type name throws.
	/// </summary>
	public static IntegraGoodsInfo Parse(List<string> list) {
		IntegraGoodsInfo info = new IntegraGoodsInfo();
		info.index = int.Parse(list[0]);
		info.name = list[1];
		info.count = int.Parse(list[2]);
		info.cost = int.Parse(list[3]);
		info.type = (GoodsType)Enum.Parse(typeof(GoodsType), list[4]);
		info.id = int.Parse(list[5]);
		info.iconName = list[6];
		return info;
	}
}

public class IntegraGoodsConfig : AbstractConfig {
	Dictionary<int, IntegraGoodsInfo> __dict;

	[SerializeField]
	List<IntegraGoodsInfo> listGoodsInfo = null;

	public override void reset(List<List<string>> data) {
		listGoodsInfo = new List<IntegraGoodsInfo>();
		foreach (List<string> list in data) {
			listGoodsInfo.Add(IntegraGoodsInfo.Parse(list));
		}
	}

	protected override void initDict() {
		__dict = new Dictionary<int, IntegraGoodsInfo>();
		if (listGoodsInfo == null) {
			return;
		}
		// When two rows share an index, the first one wins and later ones are skipped.
		foreach (IntegraGoodsInfo info in listGoodsInfo) {
			if (!__dict.ContainsKey(info.index)) {
				__dict[info.index] = info;
			}
		}
	}

	protected override void generalList() {
	}

	/// <summary>
	/// Returns null when no row has this index.
	/// </summary>
	public IntegraGoodsInfo GetGoodsInfo(int index) {
		IntegraGoodsInfo result = null;
		if (__dict.ContainsKey(index)) {
			result = __dict[index];
		}

		return result;
	}

	public int GetGoodsCount () {
		return listGoodsInfo.Count;
	}
}
