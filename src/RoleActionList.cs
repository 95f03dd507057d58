/*
 * Stores action-type and animation-clip pairs as an asset. Deserialize groups the pairs by type
 * into dictAnims. getAnims rebuilds that map on every call, then merges the common clips with one
 * role's clips.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleActionList : ScriptableObject
{

	[System.Serializable]
	public enum ActType
	{
		CommonAct			  = 0,		//通用动作
		Role_1_base           = 1001,   //第一个胡娃通用动作
		Role_2_base           = 1002,
		Role_3_base           = 1003,
		Role_4_base           = 1004,
		Role_5_base           = 1005,
		Role_6_base           = 1006,
		Role_7_base           = 1007,
		Role_3_Re1            = 1008,   //第三个胡娃复活
		dalvivo01_iron         = 1009,   //第五个胡娃铁骨双刺
		dalvivo03_tidalcurrent = 1010,   //第七个胡娃潮水
	};
	
	[System.Serializable]
	public class RoleAct
	{
		public ActType type;
		public AnimationClip  ani;

	}
	public List<RoleAct>              RoleLists;
	public Dictionary<ActType, List<AnimationClip>> dictAnims;

	/// <summary>
	/// Rebuilds dictAnims from scratch. A clip listed twice under one type is kept once, and its
	/// later RoleAct entries are removed from RoleLists only after the loop, because removing items
	/// inside foreach would throw.
	/// </summary>
	public void Deserialize(){
		List<RoleAct> rRepeatList = new List<RoleAct> ();
		dictAnims = new Dictionary<ActType, List<AnimationClip>> ();
		if(RoleLists!=null){
			foreach(RoleAct x in RoleLists){
				if(x==null)
					continue;
				if(dictAnims.ContainsKey(x.type)){
					if(dictAnims[x.type].Contains(x.ani)){
						//重复了，不加，单独存放
						rRepeatList.Add(x);
						Debug.Log(x.ani.name);
					}
					else
					{
						//没有重复，添加
						dictAnims[x.type].Add(x.ani);
					}
				}else{
					dictAnims[x.type] = new List<AnimationClip>{x.ani};
				}
			}
		}
		//移除掉在RoleLists中的重复项
		foreach(RoleAct r in rRepeatList){
			RoleLists.Remove(r);
		}
	}

	//获取该角色的动作
	public List<AnimationClip> getAnims(ActType act){
		Deserialize ();
		List<AnimationClip> rList = new List<AnimationClip> ();
		// Both dictionary lookups throw if the type has no entries. A role clip replaces a common
		// clip with the same name: common [Idle, Run] plus role [Run] gives [Idle, role Run].
		rList.AddRange (dictAnims [ActType.CommonAct]);
		foreach(AnimationClip roleCustom in dictAnims[act]){
			AnimationClip tmpAni = rList.Find (obj => obj.name == roleCustom.name);
			if (tmpAni != null) {
				rList.Remove (tmpAni);
			}
			rList.Add (roleCustom);
		}
		return rList;
	}

}
