/*
 * One outfit row, ordered by index. Parse reads seven columns in a fixed order: role, index,
 * price, prefab name, icon name, name, and a JSON object for worth.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class ReloadingInfo : IComparable
{
	public int role;
	public int index;
	public int prise;
	public string prefabName;
	public string iconName;
	public string name;
	public WorthInfo worth;

	public static ReloadingInfo Parse(List<string> list)
	{
		ReloadingInfo info = new ReloadingInfo();
		info.role = int.Parse(list[0]);
		info.index = int.Parse(list[1]);
		info.prise = int.Parse(list[2]);
		info.prefabName = list[3];
		info.iconName = list[4];
		info.name = list[5];
		Hashtable ht = MiniJSON.jsonDecode(list[6]) as Hashtable;
		info.worth = new WorthInfo(ht);

		return info;
	}
	
	public int CompareTo(object obj)
	{
		ReloadingInfo info = obj as ReloadingInfo;
		// Gives a negative result when this index is the smaller one, so 1 against 3 returns -1
		// and sorts run ascending.
		if(info.index == index ) return 0;
		else return info.index > index ? -1 : 1;
	}
}
