/*
 * On start, passes the inspector's background and effect volume factors, each from 0 to 1, to
 * SoundMgr.
 */
using UnityEngine;

public class SoundConfig : MonoBehaviour {
	[Range(0f,1f)]
	[SerializeField] private float bkVolume = 1f;
	[Range(0f,1f)]
	[SerializeField] private float effVolume = 1f;
	// Use this for initialization
	void Start () {
		SoundMgr.Instance.SetVolumeRate(bkVolume,effVolume);
	}
}
