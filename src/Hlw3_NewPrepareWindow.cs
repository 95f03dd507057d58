using UnityEngine;

/// <summary>
/// The prepare screen that Home's Start opens: a tab per thing the player equips (role, car,
/// flying mount, pet), each tab showing its panel. curState names the open tab; the selection
/// rows read it to know which manager a tap acts on.
/// </summary>
public class Hlw3_NewPrepareWindow : UIDisplayBase
{
	public enum state
	{
		btnRole,
		btnCars,
		btnFly,
		btnPet,
		UNLOCK_CLOTH,
		Max,
	}

	public static state curState = state.btnRole;

	public static Hlw3_NewPrepareWindow Instance;

	/// <summary>
	/// Tab buttons and their panels, indexed by state (role, cars, fly, pet).
	/// </summary>
	[SerializeField]
	private GameObject[] tabs;

	[SerializeField]
	private GameObject[] panels;

	[SerializeField]
	private GameObject btnBack;

	/// <summary>
	/// The costume panel of the role tab and its costume icons: a tap on an icon selects it there.
	/// </summary>
	[SerializeField]
	private GameObject reloading;

	[SerializeField]
	private GameObject[] skinIcons;

	protected override void Init()
	{
		Instance = this;
		for (int i = 0; i < tabs.Length; i++)
		{
			state tab = (state)i;
			UIEventListener.Get(tabs[i]).onClick = delegate { FreshButtonState(tab, true); };
		}
		if (btnBack != null)
		{
			UIEventListener.Get(btnBack).onClick = delegate { UIWindowMount.ChangeWindow(UIWindowId.Home, null); };
		}
		if (reloading != null)
		{
			foreach (GameObject icon in skinIcons)
			{
				UIEventListener.Get(icon).onClick = delegate (GameObject go) { reloading.SendMessage("SelectReloading", go); };
			}
		}
		// A tap on an entry of a selection row goes to its row.
		foreach (UISelectModels row in GetComponentsInChildren<UISelectModels>(true))
		{
			foreach (UISelectModel model in row.GetComponentsInChildren<UISelectModel>(true))
			{
				UISelectModels r = row;
				UISelectModel m = model;
				UIEventListener.Get(m.gameObject).onClick = delegate { r.HandleOnClickModel(m); };
			}
		}
	}

	protected override void OnShow()
	{
		Instance = this;
		FreshButtonState(state.btnRole, true);
	}

	protected override void OnHide()
	{
		for (int i = 0; i < panels.Length; i++)
		{
			panels[i].SetActive(false);
		}
	}

	/// <summary>
	/// Opens the tab: curState is set first, then only that tab's panel is shown (none when show
	/// is false).
	/// </summary>
	public void FreshButtonState(state tab, bool show)
	{
		curState = tab;
		for (int i = 0; i < panels.Length; i++)
		{
			if (i != (int)tab || !show)
			{
				panels[i].SetActive(false);
			}
		}
		if (show && (int)tab < panels.Length)
		{
			panels[(int)tab].SetActive(true);
		}
	}
}
