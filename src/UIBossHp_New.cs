using UnityEngine;

/// <summary>
/// The boss's health bar in the run window: bar (its pips, UIBossHpPrefab hp) is hidden until the
/// boss has made its entrance, and again once it is beaten.
/// </summary>
public class UIBossHp_New : MonoBehaviour
{
	static UIBossHp_New s_instance;

	public static UIBossHp_New Instance
	{
		get
		{
			if (!s_instance)
			{
				s_instance = FindObjectOfType<UIBossHp_New>();
				if (!s_instance)
				{
					s_instance = new GameObject("UIBossHp").AddComponent<UIBossHp_New>();
				}
			}
			return s_instance;
		}
	}

	public GameObject bar;
	public UIBossHpPrefab hp;

	void Awake()
	{
		s_instance = this;
	}

	void OnEnable()
	{
		OnHideBossHp();
	}

	public void OnShowBossHp()
	{
		if (bar)
		{
			bar.SetActive(true);
			hp.OnReset();
		}
	}

	public void OnUpdateHp(int left)
	{
		if (hp)
		{
			hp.OnUpdateHp(left);
		}
	}

	public void OnHideBossHp()
	{
		if (bar)
		{
			bar.SetActive(false);
		}
	}
}
