/*
 * Keeps boss settings rebuilt from table rows by reset, one BossConfig per row in row order, and
 * hands entries out by position.
 */
using Assets.Scripts.gamelogic.script;
using UnityEngine;
using System.Collections.Generic;

public class ConfigBossList : AbstractConfig
{
	[SerializeField]
	private List<BossConfig> listBossConfig;

	public int BossCount { get{return listBossConfig.Count;}}

	public ConfigBossList ()
	{
	}
	
	public override void reset( List<List<string>> data){
		// A new list replaces any earlier one, so each reset discards the previous entries instead
		// of appending to them.
		listBossConfig =  new List<BossConfig>();
		foreach(var item in data){
			listBossConfig.Add(BossConfig.Deserialize(item));
		}
	}

	protected override void initDict(){
	}
	
	protected override void generalList(){
	}

	public BossConfig GetBossConfig(int index)
	{
		// An index outside 0 to Count-1 returns null instead of throwing, so callers must check
		// the result.
		if(index>=0 && index<listBossConfig.Count)
			return listBossConfig[index];
		return null;
	}

}
