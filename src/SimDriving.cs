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
	/// Whether the home stand shows the role and the pet (the pet screen shows the pet alone).
	/// </summary>
	public static bool isShowAvatar = true;
	public static bool isShowPet = true;

	/// <summary>
	/// The runner's moves, for the pet that follows it.
	/// </summary>
	public event System.Action<Params.Param> RoleStartRun;
	public event System.Action<Params.Param> RoleStartJump;
	public event System.Action<Params.Param> RoleStartJumpUp;
	public event System.Action<Params.Param> RoleFalled;
	public event System.Action<Params.Param> RoleRunHouse;
	public event System.Action<Params.Param> RoleJumpFromHouse;
	public event System.Action<Params.Param> RoleStartLeft;
	public event System.Action<Params.Param> RoleStartRight;
	public event System.Action<Params.Param> RoleFlyStart;
	public event System.Action<Params.Param> RoleFlyEnd;
	public static event System.Action<Params.Param> RoleStartPetShowIn;

	/// <summary>
	/// Set while the runner rides its flying mount.
	/// </summary>
	public bool flying;

	public bool IsFlying()
	{
		return flying;
	}

	/// <summary>
	/// Dispatched when the runner falls and may be revived.
	/// </summary>
	public static readonly string Event_Revive = "Event_Revive";

	/// <summary>
	/// Gets the runner up again where it fell; counted in the stage's revives.
	/// </summary>
	public void Revive(bool byMoney)
	{
		stopRun = false;
		SceneManager.Instance.reviveTimes++;
	}
}
