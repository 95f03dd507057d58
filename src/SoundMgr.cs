using UnityEngine;

/// <summary>
/// Plays sound effects through one AudioSource on the "SoundMgr" object.
/// </summary>
public class SoundMgr : MonoBehaviour
{
	const string SoundFolder = "Sound/";

	static SoundMgr s_instance;
	public static SoundMgr Instance
	{
		get
		{
			if (!s_instance)
			{
				s_instance = FindObjectOfType<SoundMgr>();
				if (!s_instance)
				{
					s_instance = new GameObject("SoundMgr").AddComponent<SoundMgr>();
					DontDestroyOnLoad(s_instance.gameObject);
				}
			}
			return s_instance;
		}
	}

	AudioSource effectSource;

	void Awake()
	{
		s_instance = this;
	}

	public void playEffect(EffectMusic effect, float volume = 1f)
	{
		playEffect(Resources.Load<AudioClip>(SoundFolder + effect), volume);
	}

	/// <summary>
	/// Plays the clip once over whatever is playing; a missing clip plays nothing.
	/// </summary>
	public void playEffect(AudioClip clip, float volume)
	{
		if (clip == null)
		{
			return;
		}
		if (!effectSource)
		{
			effectSource = gameObject.AddComponent<AudioSource>();
			effectSource.playOnAwake = false;
		}
		effectSource.PlayOneShot(clip, volume);
	}
}
