using UnityEngine;

/// <summary>
/// Plays a clip on an object after a delay, then removes itself.
/// </summary>
public class SoundEffComp : MonoBehaviour
{
	public AudioClip clip;
	public float delay;

	public static SoundEffComp AddSound(GameObject go, AudioClip clip, float delay)
	{
		SoundEffComp comp = go.AddComponent<SoundEffComp>();
		comp.clip = clip;
		comp.delay = delay;
		return comp;
	}

	void Start()
	{
		Invoke("Play", delay);
	}

	void Play()
	{
		SoundMgr.Instance.playEffect(clip, 1f);
		Destroy(this);
	}
}
