using UnityEngine;

/// <summary>
/// Plays an effect prefab on this widget: made once under it, restarted on each PlayEffect.
/// </summary>
public class UIEffectPlay : MonoBehaviour
{
	[SerializeField]
	private GameObject effPrefab;

	private GameObject eff;

	public void PlayEffect()
	{
		if (eff == null)
		{
			if (effPrefab == null)
			{
				return;
			}
			eff = Instantiate(effPrefab) as GameObject;
			CommonFunctions.ResetTransform(eff.transform, transform);
		}
		// Off then on restarts the particles of an effect already playing.
		eff.SetActive(false);
		eff.SetActive(true);
	}

	public void StopEffect()
	{
		if (eff != null)
		{
			eff.SetActive(false);
		}
	}
}
