using UnityEngine;

/// <summary>
/// The boss's health bar in the run window; hidden until the boss has made its entrance.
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
					GameObject go = new GameObject("UIBossHp");
					go.SetActive(false);
					s_instance = go.AddComponent<UIBossHp_New>();
				}
			}
			return s_instance;
		}
	}

	void Awake()
	{
		s_instance = this;
	}

	public void OnShowBossHp()
	{
		gameObject.SetActive(true);
	}
}
