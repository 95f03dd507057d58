using UnityEngine;

/// <summary>
/// The screen mask that darkens the game while a role skill plays.
/// </summary>
public class Hlw3_SkillUIManager : MonoBehaviour
{
	public static Hlw3_SkillUIManager Instance
	{
		get
		{
			if (!s_instance)
			{
				s_instance = FindObjectOfType<Hlw3_SkillUIManager>();
				if (!s_instance)
				{
					s_instance = new GameObject("Hlw3_SkillUIManager").AddComponent<Hlw3_SkillUIManager>();
				}
			}
			return s_instance;
		}
	}
	static Hlw3_SkillUIManager s_instance;

	public GameObject mask;

	void Awake()
	{
		s_instance = this;
	}

	public void OnHideMask()
	{
		if (mask)
		{
			mask.SetActive(false);
		}
	}
}
