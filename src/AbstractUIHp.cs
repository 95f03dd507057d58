using UnityEngine;

/// <summary>
/// A health bar over a thing in the 3D world: it shows the health left and follows a point of
/// the thing on the screen.
/// </summary>
public abstract class AbstractUIHp : MonoBehaviour, IDrawHP
{
	public UIProgressBar hpBar;

	/// <summary>
	/// The UI's size in its own units; the screen maps onto it with its centre at zero.
	/// </summary>
	public float uiWidth = 768f;
	public float uiHeight = 1365f;

	/// <summary>
	/// hp is the part of the health left, 0 to 1.
	/// </summary>
	public virtual void onUpdateHp(float hp)
	{
		if (hpBar)
		{
			hpBar.value = hp;
		}
	}

	public virtual void onDie()
	{
		gameObject.SetActive(false);
	}

	public virtual void onDestroy()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Puts the bar over the target as the main camera sees it; hidden while the target is behind
	/// the camera.
	/// </summary>
	protected void OnUpdatePos(Transform target)
	{
		Camera cam = Camera.main;
		if (target == null || cam == null)
		{
			return;
		}
		Vector3 v = cam.WorldToViewportPoint(target.position);
		if (hpBar)
		{
			hpBar.gameObject.SetActive(v.z > 0f);
		}
		transform.localPosition = new Vector3((v.x - 0.5f) * uiWidth, (v.y - 0.5f) * uiHeight, 0f);
	}
}
