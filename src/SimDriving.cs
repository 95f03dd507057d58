using System.Collections;
using UnityEngine;

/// <summary>
/// The player's runner, on the avatar's object. While a stage runs and nothing stops it, it runs
/// forward along z at runSpeed; each frame it publishes its position in Position. The rival's
/// attacks land here.
/// </summary>
public class SimDriving : MonoBehaviour
{
	public static SimDriving Instance;

	/// <summary>
	/// The runner's last position.
	/// </summary>
	public static Vector3 Position;

	/// <summary>
	/// The shield's look, which a shielded character carries.
	/// </summary>
	public GameObject ShieldEffect;

	public float runSpeed = 20f;

	/// <summary>
	/// Set while the runner is knocked still.
	/// </summary>
	public bool stopRun = false;

	Avatar avatar;

	void Awake()
	{
		Instance = this;
		Position = transform.position;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	void Update()
	{
		if (SceneManager.IsInStage && !stopRun)
		{
			transform.position += Vector3.forward * (runSpeed * Time.deltaTime);
		}
		Position = transform.position;
	}

	public Avatar GetAvatar()
	{
		if (!avatar)
		{
			avatar = GetComponent<Avatar>();
		}
		return avatar;
	}

	/// <summary>
	/// The fireball is used up; it hurts like the rival's own fireball hit (200).
	/// </summary>
	public void UnderAttackByFireball(GameObject fireball)
	{
		Destroy(fireball);
		HurtByRival(200f);
	}

	public void UnderAttackByLightning()
	{
		HurtByRival(160f);
	}

	/// <summary>
	/// Slipping on dung costs no health, only a moment standing still.
	/// </summary>
	public void UnderAttackByCowDung()
	{
		stopRun = true;
		StartCoroutine(UnderAttackParalysis(1.5f));
	}

	/// <summary>
	/// Keeps the runner still for the given seconds.
	/// </summary>
	public IEnumerator UnderAttackParalysis(float delay)
	{
		yield return new WaitForSeconds(delay);
		stopRun = false;
	}

	/// <summary>
	/// In a duel the rival keeps the health and knocks the runner still; otherwise the runner is
	/// only knocked still.
	/// </summary>
	void HurtByRival(float damage)
	{
		if (AvatarAI.Instance)
		{
			AvatarAI.Instance.OnPlayerHurt(damage);
			return;
		}
		stopRun = true;
		StartCoroutine(UnderAttackParalysis(1f));
	}

	/// <summary>
	/// How far along the road the runner is.
	/// </summary>
	public float PosZ
	{
		get { return Position.z; }
	}
}
