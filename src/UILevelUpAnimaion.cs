/*
 * Spawns a level-up animation instance at an anchor object and destroys it after 1.5 seconds,
 * keeping at most one instance alive.
 */
using UnityEngine;

public class UILevelUpAnimaion : MonoBehaviour
{
	[SerializeField]Animator levelUp_prefab = null;
	[SerializeField]GameObject levelUp_pos=null;
	private Animator levelUp=null;
	private float curTime;
	private float goalTime = 1.5f;

	void Start () {
	
	}
	
	public void playLevelUpAnimation()
	{
		// Reuses the OnEnable cleanup, so a repeated call first removes the previous instance
		// before creating a new one.
		OnEnable ();
		curTime = goalTime;
		levelUp = Instantiate (levelUp_prefab) as Animator;
		CommonFunctions.ResetTransform (levelUp.transform, levelUp_pos.transform);
	}

	void OnEnable(){
		if(levelUp) {
			Destroy(levelUp.gameObject);
			levelUp = null;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// curTime counts down only while an instance exists.
		if (levelUp) {
			if (curTime > 0) {
				curTime-=Time.deltaTime;
			} else {
				Destroy(levelUp.gameObject);
				levelUp=null;
			}
		}
	}
}
