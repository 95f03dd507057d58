using System;
using UnityEngine;

/// <summary>
/// The prepare window: the current role on its stand with the role row, and tabs for costumes,
/// cars, flying mounts, pets and the forge. One tab's panel shows at a time.
/// </summary>
public class Hlw3_NewPrepareWindow : UIDisplayBase
{
	/// <summary>
	/// The tabs, in the order of the window's panels; Max is no tab.
	/// </summary>
	public enum state
	{
		UNLOCK_CLOTH,
		btnCars,
		btnFly,
		btnPet,
		btnForge,
		Max,
	}

	public static Hlw3_NewPrepareWindow Instance { get; private set; }

	public static state curState = state.Max;

	/// <summary>
	/// One panel per tab, indexed by state.
	/// </summary>
	[SerializeField]
	GameObject[] panels;

	/// <summary>
	/// One button per tab, indexed by state.
	/// </summary>
	[SerializeField]
	GameObject[] tabs;

	[SerializeField]
	GameObject btnSkill;

	[SerializeField]
	GameObject btnBack;

	public bool isShow
	{
		get { return isShowing; }
	}

	protected override void Init()
	{
		for (int i = 0; i < tabs.Length; i++)
		{
			state s = (state)i;
			Bind(tabs[i], delegate { FreshButtonState(s, true); });
		}
		Bind(btnSkill, delegate { UIDlgMount.ShowDlg(UIDlgId.RoleSkill, null); });
		Bind(btnBack, delegate { UIWindowMount.ChangeWindow(UIWindowId.Home, null); });
	}

	protected override void OnShow()
	{
		Instance = this;
		CurPlayerData.Instance.ShowAvatar();
		FreshButtonState(state.UNLOCK_CLOTH, true);
	}

	protected override void OnHide()
	{
		if (Instance == this)
		{
			Instance = null;
		}
		curState = state.Max;
	}

	/// <summary>
	/// Opens the tab s (with show) and closes the others' panels.
	/// </summary>
	public void FreshButtonState(state s, bool show)
	{
		curState = show ? s : state.Max;
		for (int i = 0; i < panels.Length; i++)
		{
			if (panels[i] != null)
			{
				panels[i].SetActive(show && i == (int)s);
			}
		}
	}

	public void AddHlw_bg()
	{
		SetDecoration("Hlw_bg", true);
	}

	public void RemoveHlw_bg()
	{
		SetDecoration("Hlw_bg", false);
	}

	public void RemoveHlw_glass()
	{
		SetDecoration("Hlw_glass", false);
	}

	public void RemoveHlw_eye()
	{
		SetDecoration("Hlw_eye", false);
	}

	public void RemoveHlw_water()
	{
		SetDecoration("Hlw_water", false);
	}

	/// <summary>
	/// Shows or hides a role's decoration on the home stand; a stand without it changes nothing.
	/// </summary>
	static void SetDecoration(string name, bool show)
	{
		Transform t = HomeMgr.Instance.curGo.house.transform.Find(name);
		if (t != null)
		{
			t.gameObject.SetActive(show);
		}
	}

	static void Bind(GameObject btn, Action onClick)
	{
		if (btn != null)
		{
			UIEventListener.Get(btn).onClick = delegate { onClick(); };
		}
	}
}
