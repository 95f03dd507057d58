using System;
using UnityEngine;

/// <summary>
/// The yes/no dialog (UIDlgId.Select). Its param is a Tuple of the question and the callback,
/// which gets true for Ok and false for Cancel after the dialog closes.
/// </summary>
public class SelectDlg : UIDisplayBase
{
	[SerializeField]
	private UILabel lab;

	[SerializeField]
	private GameObject btnOk;

	[SerializeField]
	private GameObject btnCancel;

	private Action<bool> onSelect;

	protected override void Init()
	{
		UIEventListener.Get(btnOk).onClick = delegate { Close(true); };
		UIEventListener.Get(btnCancel).onClick = delegate { Close(false); };
	}

	protected override void OnShow()
	{
		UINewDlg dlg = GetComponent<UINewDlg>();
		Tuple<string, Action<bool>> p = dlg.mParam == null ? null : dlg.mParam.Getobject() as Tuple<string, Action<bool>>;
		lab.text = p == null ? string.Empty : p.mVal1;
		onSelect = p == null ? null : p.mVal2;
	}

	void Close(bool ok)
	{
		Action<bool> cb = onSelect;
		onSelect = null;
		GetComponent<UINewDlg>().Hide();
		if (cb != null)
		{
			cb(ok);
		}
	}
}
