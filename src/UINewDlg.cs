using UnityEngine;

/// <summary>
/// Root of a dialog that UIDlgMount shows: holds the param it was opened with. Hide closes the
/// dialog for good.
/// </summary>
public class UINewDlg : MonoBehaviour
{
	public UIDlgId id;

	public Params.Param mParam;

	public virtual void Show()
	{
		gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		UIDlgMount.Remove(this);
		gameObject.SetActive(false);
		Destroy(gameObject);
	}
}
