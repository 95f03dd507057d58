/*
 * Each time the object is enabled, picks one random skin slot and applies that slot's material and
 * mesh to every listed renderer and filter pair.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MonsterSkin : MonoBehaviour {

	[Serializable]
	public class Render_Material{
		public MeshRenderer MRender;
		public MeshFilter MFilter;
		public List<Material> RMaterial;
		public List<Mesh> RFilter;
	}
	public List<Render_Material> R_M;
	// Use this for initialization
	void Start () {

	}

	void  OnEnable(){
		if(R_M == null || R_M.Count == 0){
			return ;
		}
		int wearCount = R_M[0].RMaterial.Count;
		// The int overload excludes the upper bound, so with 3 materials the index is 0, 1 or 2.
		int randIndex = UnityEngine.Random.Range (0,wearCount);
		// Any clamp below also lowers randIndex for all later entries.
		foreach(Render_Material rm in R_M){
			//两数组数量应相同,否则用随机到的最大数值
			if(randIndex >= rm.RMaterial.Count)
				randIndex = rm.RMaterial.Count - 1;
			if( rm.MRender != null && rm.MFilter != null){
				rm.MRender.material = rm.RMaterial[ randIndex ];
				// The mesh is left unchanged when the mesh list is too short for the chosen slot.
				if( randIndex < rm.RFilter.Count)
					rm.MFilter.mesh = rm.RFilter[ randIndex ];
			}

		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
