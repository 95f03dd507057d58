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
		effectSource.PlayOneShot(clip, volume * effectVolumeRate);
	}

	const string MusicFolder = "Sound/Music/";

	AudioSource musicSource;
	AudioSource replaceableSource;
	float musicVolumeRate = 1f;
	float effectVolumeRate = 1f;
	bool playRoleSound = true;

	/// <summary>
	/// Loops the background music (Resources/Sound/Music/&lt;name&gt;) in place of the one playing.
	/// </summary>
	public void play(BgMusic music)
	{
		AudioClip clip = Resources.Load<AudioClip>(MusicFolder + music);
		if (clip == null)
		{
			return;
		}
		if (!musicSource)
		{
			musicSource = gameObject.AddComponent<AudioSource>();
			musicSource.playOnAwake = false;
			musicSource.loop = true;
		}
		musicSource.Stop();
		musicSource.clip = clip;
		musicSource.volume = musicVolumeRate;
		musicSource.Play();
	}

	/// <summary>
	/// Role voices are skipped while this is off.
	/// </summary>
	public void SetPlayRoleSoundEnable(bool enable)
	{
		playRoleSound = enable;
	}

	/// <summary>
	/// Plays the clip once on its own source, cutting off the clip that source played before; a
	/// role voice is dropped while role voices are off.
	/// </summary>
	public void PlayReplaceableOneTimeAudioClip(AudioClip clip, bool isRoleSound)
	{
		if (clip == null || (isRoleSound && !playRoleSound))
		{
			return;
		}
		if (!replaceableSource)
		{
			replaceableSource = gameObject.AddComponent<AudioSource>();
			replaceableSource.playOnAwake = false;
		}
		replaceableSource.Stop();
		replaceableSource.clip = clip;
		replaceableSource.volume = effectVolumeRate;
		replaceableSource.Play();
	}

	/// <summary>
	/// Scales the music and the effects (0..1); the music playing now changes at once.
	/// </summary>
	public void SetVolumeRate(float musicRate, float effectRate)
	{
		musicVolumeRate = Mathf.Clamp01(musicRate);
		effectVolumeRate = Mathf.Clamp01(effectRate);
		if (musicSource)
		{
			musicSource.volume = musicVolumeRate;
		}
	}
}
