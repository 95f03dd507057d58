using UnityEngine;

/// <summary>
/// The notice dialog (UIDlgId.Notice): shows the notice text it was opened with; Ok closes it.
/// </summary>
public class NoticeDlg : UIDisplayBase
{
	[SerializeField]
	private UILabel lab;

	[SerializeField]
	private GameObject btnOk;

	protected override void Init()
	{
		UIEventListener.Get(btnOk).onClick = delegate { GetComponent<UINewDlg>().Hide(); };
	}

	protected override void OnShow()
	{
		UINewDlg dlg = GetComponent<UINewDlg>();
		lab.text = dlg.mParam == null ? string.Empty : dlg.mParam.Getobject() as string;
	}
}
