using System;
using UnityEngine;

/// <summary>
/// The prepare window: the current role on its stand with the role row, and tabs for costumes,
/// cars, flying mounts, pets and the forge. One tab's panel shows at a time. A role the player
/// does not own shows how it is unlocked.
/// </summary>
public class Hlw3_NewPrepareWindow : UIDisplayBase, IOnRoleChange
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
	GameObject unlockPanel;

	[SerializeField]
	UIUnlockRoleDispley unlock;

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
		Bind(btnStart, OnHandleBtnStart);
	}

	protected override void OnShow()
	{
		Instance = this;
		CurPlayerData.Instance.ShowAvatar();
		FreshButtonState(state.UNLOCK_CLOTH, true);
		SwitchRoleSystem.Instance.RegistOnChange(this);
		tUpdate();
	}

	protected override void OnHide()
	{
		curState = state.Max;
		SwitchRoleSystem.Instance.RemoveOnChange(this);
		tOut();
	}

	/// <summary>
	/// The window stays the Instance while hidden (its parts ask it isShow); it goes with the window.
	/// </summary>
	protected override void OnUIDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// The unlock panel listens for the progress of the role it shows while it shows it.
	/// </summary>
	bool unlockListening;

	/// <summary>
	/// Before the role changes: stops listening for the outgoing role's progress.
	/// </summary>
	public void tOut()
	{
		if (unlockListening)
		{
			unlockListening = false;
			unlock.OnHide();
		}
	}

	public void tIn()
	{
	}

	/// <summary>
	/// Shows the unlock panel for a role the player does not own.
	/// </summary>
	public void tUpdate()
	{
		if (!unlockListening)
		{
			unlockListening = true;
			unlock.OnShow();
		}
		bool owned = RoleManager.Instance.IsAvatarPurchased(CurPlayerData.Instance.curRoleUid);
		unlockPanel.SetActive(!owned);
		if (!owned)
		{
			unlock.Refresh();
		}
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

	[SerializeField]
	GameObject btnStart;

	/// <summary>
	/// Runs with the current role, which must be owned (or the recommended trial role): the stage
	/// chosen on the map (not the fight stage a battle left there), else the endless run once it is
	/// open, else the first stage not yet won.
	/// </summary>
	void OnHandleBtnStart()
	{
		if (!CurPlayerData.Instance.isRecommendRole && !RoleManager.Instance.IsAvatarPurchased(CurPlayerData.Instance.curRoleUid))
		{
			return;
		}
		Global.Instance.fightAgainst = false;
		StageManager stages = StageManager.Instance;
		SysConfig config = SysConfig.Instance;
		if (stages.GetStageInfo(stages.prepareStageIndex) == null || stages.prepareStageIndex == config.IdMap_FightAgainstStageIndex)
		{
			if (stages.HasPassedStage(config.IdMap_Unlick_Endless))
			{
				stages.prepareStageIndex = config.IdMap_EndlessStageIndex;
			}
			else
			{
				int stage = config.TrainingStageID;
				while (stages.HasPassedStage(stage) && stages.GetStageInfo(stage + 1) != null)
				{
					stage++;
				}
				stages.prepareStageIndex = stage;
			}
		}
		GameNodeMessage.Instance.Execute(GameNode.StartFighting);
	}

	/// <summary>
	/// Shows or hides the drawing of the role's Hlw_02 decoration on the home stand; a stand
	/// without it changes nothing.
	/// </summary>
	public void ChangeHlw_02Render(bool show)
	{
		Transform t = HomeMgr.Instance.curGo.house.transform.Find("Hlw_02");
		if (t != null)
		{
			foreach (Renderer r in t.GetComponentsInChildren<Renderer>(true))
			{
				r.enabled = show;
			}
		}
	}
}
