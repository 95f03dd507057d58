using UnityEngine;

/// <summary>
/// Root of a window that UIWindowMount shows: holds the param the window was opened with.
/// </summary>
public class NewUIWindow : MonoBehaviour
{
	public UIWindowId id;

	public Params.Param mParam;

	public virtual void Show()
	{
		gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}
}
