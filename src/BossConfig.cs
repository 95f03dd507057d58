/*
 * Holds one boss row of a config table and builds it from a list of strings, parsing the first
 * five cells as integers.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BossConfig
{
	public int ID = 1;
	public int RoleIndex = 0; //英雄序号
	public int RoleLevel = 1; //英雄等级
	public int StartRoadIndex;//起始路线
	public int EndRoadIndex;//终点路线
	public BossConfig ()
	{
	}
	
	/// <summary>
	/// Cells are read in fixed order (ID, RoleIndex, RoleLevel, StartRoadIndex, EndRoadIndex), so a
	/// row shorter than five cells or a non-numeric cell throws.
	/// </summary>
	public static BossConfig Deserialize(List<string> listData){
		BossConfig data = new BossConfig();
		data.ID = int.Parse (listData[0]);
		data.RoleIndex = int.Parse (listData[1]);
		data.RoleLevel = int.Parse (listData[2]);
		data.StartRoadIndex = int.Parse (listData[3]);		
		data.EndRoadIndex = int.Parse (listData[4]);		
		return data;
	}
}
