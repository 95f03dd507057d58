using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Parent of the dialogs. Each dialog id is open at most once; showing it again opens it afresh
/// with the new param.
/// </summary>
public class UIDlgMount : MonoBehaviour
{
	public const string Folder = "UI/Dlg/";

	static UIDlgMount s_instance;

	Dictionary<UIDlgId, UINewDlg> dlgs = new Dictionary<UIDlgId, UINewDlg>();

	/// <summary>
	/// Makes the mount and loads the prefabs of UIControl.sDlgArr ahead.
	/// </summary>
	public static void Create()
	{
		if (s_instance != null)
		{
			return;
		}
		s_instance = new GameObject("UIDlgMount").AddComponent<UIDlgMount>();
		if (UIControl.sDlgArr != null)
		{
			string name;
			foreach (UIDlgId id in UIControl.sDlgArr)
			{
				if (UIControl.sDlgs.TryGetValue(id, out name))
				{
					UIPrefabList.GetPrefab(Folder + name);
				}
			}
		}
	}

	/// <summary>
	/// Opens dialog id (prefab name from UIControl.sDlgs) with param; null when it has no prefab.
	/// </summary>
	public static UINewDlg ShowDlg(UIDlgId id, Params.Param param = null)
	{
		Create();
		UnMount(id);
		string name;
		if (UIControl.sDlgs == null || !UIControl.sDlgs.TryGetValue(id, out name))
		{
			Debugger.LogError("no prefab for dialog " + id);
			return null;
		}
		GameObject go = UIPrefabList.Create(Folder + name, s_instance.transform);
		if (go == null)
		{
			return null;
		}
		UINewDlg dlg = go.GetComponent<UINewDlg>();
		if (dlg == null)
		{
			dlg = go.AddComponent<UINewDlg>();
		}
		dlg.id = id;
		dlg.mParam = param;
		s_instance.dlgs[id] = dlg;
		dlg.Show();
		return dlg;
	}

	/// <summary>
	/// Closes dialog id if it is open.
	/// </summary>
	public static void UnMount(UIDlgId id)
	{
		UINewDlg dlg;
		if (s_instance != null && s_instance.dlgs.TryGetValue(id, out dlg))
		{
			s_instance.dlgs.Remove(id);
			if (dlg != null)
			{
				dlg.Hide();
			}
		}
	}

	/// <summary>
	/// Forgets a dialog that closed itself.
	/// </summary>
	public static void Remove(UINewDlg dlg)
	{
		UINewDlg open;
		if (s_instance != null && s_instance.dlgs.TryGetValue(dlg.id, out open) && open == dlg)
		{
			s_instance.dlgs.Remove(dlg.id);
		}
	}
}
