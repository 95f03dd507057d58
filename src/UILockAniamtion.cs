/*
 * Lock overlay for one selection slot, shown or hidden as a whole and able to play an unlock
 * effect with a sound.
 */
using UnityEngine;

public class UILockAniamtion : MonoBehaviour
{
	[SerializeField]GameObject lock_bg;
	[SerializeField]Animator ani;
	public UILockAniamtion ()
	{
		
	}
	
	// Use this for initialization
	void Start ()
	{
		// The background starts hidden and only appears once PlayUnlockAnimaiton runs.
		lock_bg.SetActive (false);
	}

	public void PlayUnlockAnimaiton(){
		ani.enabled = true;
		lock_bg.SetActive (true);
		SoundMgr.Instance.playEffect(EffectMusic.Unlock,1);
	}
	
	public void SetActive(bool flag)
	{
		gameObject.SetActive (flag);
	}
}
