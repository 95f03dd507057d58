/*
 * Builds accessory definitions from config rows, each row read as index, numeric type and prefab
 * name. initDict indexes them by index so GetAccInfo can return the matching entry, or null for an
 * unknown index. When two rows share an index, the later row replaces the earlier one in the
 * lookup.
 */
using Assets.Scripts.gamelogic.script;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AccInfo
{
	public int index;

	public AccType type;

	public string prefab;
	
	public AccInfo()
	{
	}
	public static AccInfo Parse(List<string> list)
	{
		AccInfo accInfo = new AccInfo();
		// Assumes at least three columns; a short row throws.
		accInfo.index = int.Parse(list[0]);
		accInfo.type = (AccType)int.Parse(list[1]);
		accInfo.prefab = list[2];

		return accInfo;
	}
}

public class ConfigAcc : AbstractConfig
{
	private Dictionary<int,AccInfo> __dict;

	[SerializeField]
	private List<AccInfo> listAccInfo;

	public ConfigAcc()
	{

	}
	
	public override void reset (List<List<string>> data)
	{
		
		this.listAccInfo = new List<AccInfo>();
		foreach (List<string> current in data)
		{
			this.listAccInfo.Add(AccInfo.Parse(current));
		}
	}
	
	protected override void initDict()
	{
		this.__dict = new Dictionary<int, AccInfo>();
		// A config never reset leaves an empty lookup, so every GetAccInfo returns null.
		if (this.listAccInfo == null)
		{
			return;
		}
		foreach (AccInfo current in this.listAccInfo)
		{
			this.__dict[current.index] = current;
		}
	}
	
	protected override void generalList()
	{
	}
	
	public AccInfo GetAccInfo(int index)
	{
		AccInfo result = null;
		if (this.__dict.ContainsKey(index))
		{
			result = this.__dict[index];
		}
		return result;
	}
}
