/*
 * Keeps one shared instance, created on the first Instance read, that holds a GameObject
 * reference.
 */
using UnityEngine;

public class GlobalTemp {

	static GlobalTemp s_instance;
	
	public static GlobalTemp Instance{
		get{
			if(s_instance == null){
				s_instance = new GlobalTemp();
			}
			return s_instance;
		}
	}

	public GameObject trainSkillObj;
	public GlobalTemp(){}
}
