using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the UI layout tables (prefab name per window, dialog and tip id, window groups) that the
/// game's IUIControl hands over in Init, and starts that control: tables at Awake, events and the
/// mounts once the game has loaded its config (Event_Game_LoadFinish).
/// </summary>
public class UIControl : MonoBehaviour
{
	public static Dictionary<UIWindowId, string> sWindows;
	public static Dictionary<UIGroup, UIWindowId[]> windowGroups;
	public static Dictionary<UITipId, string> sTips;
	public static UITipId[] sTipArr;
	public static Dictionary<UIDlgId, string> sDlgs;
	public static UIDlgId[] sDlgArr;

	/// <summary>
	/// Called with the id of each window about to be shown.
	/// </summary>
	public static Action<UIWindowId> onWindowChange;

	static IUIControl control;

	bool registed;

	void Awake()
	{
		control = new UIControlDalvivo();
		control.Init();
		GlobalDispatcher.registEvent(SceneControl.Event_LoadFinish, cb_loadFinish);
	}

	void OnDestroy()
	{
		GlobalDispatcher.removeEvent(SceneControl.Event_LoadFinish, cb_loadFinish);
		if (registed)
		{
			control.RemoveEvents();
		}
	}

	void cb_loadFinish(Events.IEvent e)
	{
		if (!registed)
		{
			registed = true;
			control.RegistEvents();
		}
		control.OnConfigLoadFinish();
	}
}
