using UnityEngine;

/// <summary>
/// The start logo, up while the game loads; FadeOut takes it away.
/// </summary>
public class LogoUI : MonoBehaviour
{
	[SerializeField]
	private float fadeTime = 0.5f;

	static LogoUI s_instance;

	void Awake()
	{
		s_instance = this;
	}

	/// <summary>
	/// Fades the logo out and destroys it; nothing happens when no logo is up.
	/// </summary>
	public static void FadeOut()
	{
		if (s_instance == null)
		{
			return;
		}
		GameObject go = s_instance.gameObject;
		float time = s_instance.fadeTime;
		s_instance = null;
		TweenAlpha.Begin(go, time, 0f).SetOnFinished(() => Destroy(go));
	}
}
