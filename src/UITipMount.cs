using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Parent of the tips. A tip id has one instance: showing it again while it lives hands it the
/// new param (NewUITip.onParamChange) and shows it.
/// </summary>
public class UITipMount : MonoBehaviour
{
	public const string Folder = "UI/Tip/";

	static UITipMount s_instance;

	Dictionary<UITipId, NewUITip> tips = new Dictionary<UITipId, NewUITip>();

	public static void Create()
	{
		if (s_instance == null)
		{
			s_instance = new GameObject("UITipMount").AddComponent<UITipMount>();
		}
	}

	/// <summary>
	/// Makes the tips of UIControl.sTipArr ahead, hidden.
	/// </summary>
	public static void CreateTips()
	{
		Create();
		if (UIControl.sTipArr == null)
		{
			return;
		}
		foreach (UITipId id in UIControl.sTipArr)
		{
			s_instance.Get(id);
		}
	}

	/// <summary>
	/// Shows tip id (prefab name from UIControl.sTips) with param; null when it has no prefab.
	/// </summary>
	public static NewUITip ShowTip(UITipId id, Params.Param param)
	{
		Create();
		NewUITip tip = s_instance.Get(id);
		if (tip == null)
		{
			return null;
		}
		tip.SetParam(param);
		tip.Show();
		return tip;
	}

	/// <summary>
	/// Shows text in the general tip (UITipId.Text).
	/// </summary>
	public static NewUITip ShowTextTip(string text)
	{
		return ShowTip(UITipId.Text, Params.Factory.Create((object)text));
	}

	NewUITip Get(UITipId id)
	{
		NewUITip tip;
		if (tips.TryGetValue(id, out tip) && tip != null)
		{
			return tip;
		}
		string name;
		if (UIControl.sTips == null || !UIControl.sTips.TryGetValue(id, out name))
		{
			Debugger.LogError("no prefab for tip " + id);
			return null;
		}
		GameObject go = UIPrefabList.Create(Folder + name, transform);
		if (go == null)
		{
			return null;
		}
		tip = go.GetComponent<NewUITip>();
		if (tip == null)
		{
			tip = go.AddComponent<NewUITip>();
		}
		tip.id = id;
		tips[id] = tip;
		return tip;
	}
}
