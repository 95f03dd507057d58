/*
 * Loads lottery goods rows into a serialized list and builds a lookup keyed by index from it.
 * reset fills the list, then initDict builds the dictionary that GetGoodsInfo reads.
 */
using Assets.Scripts.gamelogic.script;
using UnityEngine;
using System.Collections.Generic;

public class LotteryGoodsConfig : AbstractConfig
{    
    private Dictionary<int, LotteryGoodsInfo> __dict;
	
	[SerializeField]
	List<LotteryGoodsInfo> listGoodsInfo;
	public LotteryGoodsConfig()
	{
	}
	
	public override void reset( List<List<string>> data )
	{
		listGoodsInfo = new List<LotteryGoodsInfo> ();
		foreach (List<string> split in data) 
		{
			listGoodsInfo.Add( LotteryGoodsInfo.Parse(split));
		}
	}
	
	protected override void initDict() {
		__dict = new Dictionary<int, LotteryGoodsInfo>();
		if(listGoodsInfo == null )
			return;
		foreach(LotteryGoodsInfo vInfo in listGoodsInfo)
		{
			// If two rows share an index, the first one is kept and the later ones are skipped.
			if(!__dict.ContainsKey(vInfo.index))
			{
				__dict[vInfo.index] = vInfo;
			}
		}
	}
	
	protected override void generalList()
	{

	}
	public LotteryGoodsInfo GetGoodsInfo(int index)
	{
		LotteryGoodsInfo info = null;
		if(__dict.ContainsKey(index))
			info = __dict[index];
		return info;
	}
	public int GetGoodsInfoCount()
	{
		// This counts list rows, so duplicates that the dictionary skipped are still counted.
		return listGoodsInfo.Count;
	}
}
