using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marks a button that a guide points at, so the guide can find it by its GuideBtn id.
/// </summary>
public class GuideBtnIdentify : MonoBehaviour
{
	static readonly Dictionary<GuideBtn, GameObject> s_buttons = new Dictionary<GuideBtn, GameObject>();

	public GuideBtn btnIndentyfy;

	void Awake()
	{
		ResetAwake();
	}

	/// <summary>
	/// Registers this object under btnIndentyfy; called again when the id is set after adding.
	/// </summary>
	public void ResetAwake()
	{
		s_buttons[btnIndentyfy] = gameObject;
	}

	void OnDestroy()
	{
		GameObject go;
		if (s_buttons.TryGetValue(btnIndentyfy, out go) && go == gameObject)
		{
			s_buttons.Remove(btnIndentyfy);
		}
	}

	public static GameObject Find(GuideBtn id)
	{
		GameObject go;
		return s_buttons.TryGetValue(id, out go) ? go : null;
	}
}
