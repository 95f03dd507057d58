using System;
using System.Collections.Generic;

/// <summary>
/// What a beaten boss drops while it flees (the BossDefeatDroppingItem row of SysConfig, as JSON):
/// every DroppingInterval seconds a count between MinCount and MaxCount, each item drawn by
/// weight; item 0 drops nothing.
/// </summary>
[Serializable]
public class BossDroppingItem
{
	public class Item
	{
		public int PropIndex;
		public int Weight;
	}

	public float DroppingInterval = 1f;
	public int MinCount = 1;
	public int MaxCount = 1;
	public List<Item> listItem = new List<Item>();

	public int RollCount()
	{
		return UnityEngine.Random.Range(MinCount, MaxCount + 1);
	}

	public int RollItem()
	{
		int total = 0;
		foreach (Item item in listItem)
		{
			total += item.Weight;
		}
		if (total <= 0)
		{
			return 0;
		}
		int roll = UnityEngine.Random.Range(0, total);
		foreach (Item item in listItem)
		{
			roll -= item.Weight;
			if (roll < 0)
			{
				return item.PropIndex;
			}
		}
		return 0;
	}
}
