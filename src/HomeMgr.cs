using UnityEngine;

/// <summary>
/// The home scene: the objects under the "HomeMgr" object (house, show stands). They are shown at
/// home and hidden while a stage runs.
/// </summary>
public class HomeMgr : MonoBehaviour
{
	public enum State
	{
		Home,
		Running,
	}

	static HomeMgr s_instance;
	public static HomeMgr Instance
	{
		get
		{
			if (!s_instance)
			{
				s_instance = FindObjectOfType<HomeMgr>();
				if (!s_instance)
				{
					s_instance = new GameObject("HomeMgr").AddComponent<HomeMgr>();
				}
			}
			return s_instance;
		}
	}

	void Awake()
	{
		s_instance = this;
	}

	public void SetState(State state)
	{
		bool atHome = state == State.Home;
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(atHome);
		}
	}

	/// <summary>
	/// The show stands, made under this object on first use.
	/// </summary>
	public HomeShowStand curGo
	{
		get
		{
			HomeShowStand stand = GetComponentInChildren<HomeShowStand>(true);
			if (!stand)
			{
				GameObject go = new GameObject("ShowStand");
				go.transform.parent = transform;
				stand = go.AddComponent<HomeShowStand>();
			}
			return stand;
		}
	}
}
