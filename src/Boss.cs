using System.Collections;
using UnityEngine;

/// <summary>
/// The boss met on a boss road. It waits at the road's entrance; when the runner reaches it the
/// entrance plays (BossShow, with BossFirstShow for the table's first boss, else the boss banner)
/// and it keeps ahead of the runner. A charge from a boss accelerate strip (IsBeforeAccelerate,
/// then an accelerate strip) hits it once the charge time is over: it loses one of its lives and
/// throws gold at the runner. With no life left it is beaten: the run hears of it and it flees
/// (BossDeathEffect).
/// </summary>
public class Boss : MonoBehaviour
{
	public static Boss Instance;

	public bool IsBeforeAccelerate;

	/// <summary>
	/// Lives, one pip each on the health bar.
	/// </summary>
	public int hp = 3;

	/// <summary>
	/// How far ahead of the runner it keeps while it fights.
	/// </summary>
	public float keepAhead = 25f;

	/// <summary>
	/// Gold thrown at the runner on each hit (BossHurtGold), and how many of it.
	/// </summary>
	public GameObject hurtGold;
	public int hurtGoldCount = 3;

	bool shown;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (shown || col.gameObject.layer != Layer.DRIVER)
		{
			return;
		}
		shown = true;
		transform.parent = null;
		BossShow.Instance.ShowAnim();
		BossConfig config = SceneGen.Instance.nextBossConfig;
		if (config.ID == 1)
		{
			GetComponent<BossFirstShow>().OnShejingfeiFinish();
		}
		else
		{
			RoleManager.Instance.ShowBoss(config.RoleIndex * 1000 + 100 + config.RoleLevel, config.RoleLevel);
			UITipMount.ShowTip(UITipId.Boss, null);
		}
	}

	void Update()
	{
		if (!shown || hp <= 0)
		{
			return;
		}
		transform.position = new Vector3(SceneGen.listLane[1].x, transform.position.y, SimDriving.Position.z + keepAhead);
		SimDriving runner = SimDriving.Instance;
		if (IsBeforeAccelerate && runner && runner.IsAccelerate)
		{
			IsBeforeAccelerate = runner.IsBeforeAccelerate = runner.IsAccelerate = false;
			StartCoroutine(Charge(runner.BossAttackTime));
		}
	}

	IEnumerator Charge(float time)
	{
		yield return new WaitForSeconds(time);
		SimDriving.Instance.SwitchForwardMode(SimDriving.ForwardMode.Run, false);
		Hurt();
	}

	void Hurt()
	{
		hp--;
		GetComponent<BossBehaviour>().IsStopAccelerateClip = true;
		UIBossHp_New.Instance.OnUpdateHp(hp);
		for (int i = 0; i < hurtGoldCount; i++)
		{
			GameObject gold = Instantiate(hurtGold, transform.position + Vector3.up * i, Quaternion.identity) as GameObject;
			gold.SetActive(true);
		}
		if (hp > 0)
		{
			return;
		}
		BossConfig config = SceneGen.Instance.nextBossConfig;
		UIBossHp_New.Instance.OnHideBossHp();
		BossManager.Instance.OnBossKilled();
		SceneManager.Instance.OnBossKilled(RoleData.Create(config.RoleIndex));
		GetComponent<BossDeathEffect>().enabled = true;
	}
}
