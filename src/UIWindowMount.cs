using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Parent of the windows. One window shows at a time; a window left stays (hidden) until its
/// group is removed, and is shown again when changed back to.
/// </summary>
public class UIWindowMount : MonoBehaviour
{
	public const string Folder = "UI/Window/";

	static UIWindowMount s_instance;

	Dictionary<UIWindowId, NewUIWindow> windows = new Dictionary<UIWindowId, NewUIWindow>();
	NewUIWindow current;

	public static void Create()
	{
		if (s_instance == null)
		{
			s_instance = new GameObject("UIWindowMount").AddComponent<UIWindowMount>();
		}
	}

	/// <summary>
	/// Hides the current window and shows the window id with param (loaded by its prefab name in
	/// UIControl.sWindows on first use), after UIControl.onWindowChange has had the id. Changing to
	/// the shown window shows it again with the new param. Null when the window has no prefab.
	/// </summary>
	public static NewUIWindow ChangeWindow(UIWindowId id, Params.Param param = null)
	{
		Create();
		return s_instance.Change(id, param);
	}

	public static void RemoveUIGroup(UIGroup grp)
	{
		UIWindowId[] ids;
		if (UIControl.windowGroups != null && UIControl.windowGroups.TryGetValue(grp, out ids))
		{
			RemoveWindows(ids);
		}
	}

	/// <summary>
	/// Destroys the given windows; ids not loaded are skipped.
	/// </summary>
	public static void RemoveWindows(UIWindowId[] ids)
	{
		if (s_instance == null || ids == null)
		{
			return;
		}
		for (int i = 0; i < ids.Length; i++)
		{
			s_instance.Remove(ids[i]);
		}
	}

	NewUIWindow Change(UIWindowId id, Params.Param param)
	{
		NewUIWindow win;
		if (!windows.TryGetValue(id, out win) || win == null)
		{
			win = Load(id);
			if (win == null)
			{
				return null;
			}
		}
		if (UIControl.onWindowChange != null)
		{
			UIControl.onWindowChange(id);
		}
		if (current != null)
		{
			current.Hide();
		}
		current = win;
		win.mParam = param;
		win.Show();
		return win;
	}

	NewUIWindow Load(UIWindowId id)
	{
		string name;
		if (UIControl.sWindows == null || !UIControl.sWindows.TryGetValue(id, out name))
		{
			Debugger.LogError("no prefab for window " + id);
			return null;
		}
		GameObject go = UIPrefabList.Create(Folder + name, transform);
		if (go == null)
		{
			return null;
		}
		NewUIWindow win = go.GetComponent<NewUIWindow>();
		if (win == null)
		{
			win = go.AddComponent<NewUIWindow>();
		}
		win.id = id;
		windows[id] = win;
		return win;
	}

	void Remove(UIWindowId id)
	{
		NewUIWindow win;
		if (!windows.TryGetValue(id, out win))
		{
			return;
		}
		windows.Remove(id);
		if (win == current)
		{
			current = null;
		}
		if (win != null)
		{
			win.Hide();
			Destroy(win.gameObject);
		}
	}
}
