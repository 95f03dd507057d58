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

	const string HomePrefab = "SceneGen/Home_01";

	HomeGo mCurGo;

	/// <summary>
	/// The home scene set under this object, loaded from its view on first use.
	/// </summary>
	public HomeGo curGo
	{
		get
		{
			if (!mCurGo)
			{
				mCurGo = GetComponentInChildren<HomeGo>(true);
			}
			if (!mCurGo)
			{
				GameObject go = Instantiate(Resources.Load<GameObject>(HomePrefab)) as GameObject;
				go.transform.parent = transform;
				mCurGo = go.GetComponent<HomeGo>();
			}
			return mCurGo;
		}
	}

	/// <summary>
	/// True when the chosen stage is one of the later stages (111 to 120), whose home set is the
	/// second one.
	/// </summary>
	public bool isHlw3Home { get; private set; }

	public void ChangeHome(bool hlw3)
	{
		isHlw3Home = hlw3;
	}

	/// <summary>
	/// The temple door of the home set with the two spirits behind it; the opening run opens it.
	/// </summary>
	public Door_HomeInfo door_homeinfo;
}
