using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The award list dialog (UIDlgId.AwardInfoListDlg). Its param is a Tuple of the items and an
/// action run after Ok closes it; each item shows as a "name xN" line.
/// </summary>
public class DinDin_AwardInfoListDlg : UIDisplayBase
{
	[SerializeField]
	private UILabel lab;

	[SerializeField]
	private GameObject btnOk;

	private Action onClose;

	protected override void Init()
	{
		UIEventListener.Get(btnOk).onClick = delegate { Close(); };
	}

	protected override void OnShow()
	{
		UINewDlg dlg = GetComponent<UINewDlg>();
		Tuple<List<BaseItem>, Action> p = dlg.mParam == null ? null : dlg.mParam.Getobject() as Tuple<List<BaseItem>, Action>;
		onClose = p == null ? null : p.mVal2;
		StringBuilder text = new StringBuilder();
		if (p != null && p.mVal1 != null)
		{
			foreach (BaseItem item in p.mVal1)
			{
				PropInfo info = PropManager.Instance.GetPropInfo(item.id);
				if (text.Length > 0)
				{
					text.Append('\n');
				}
				text.Append(info != null ? info.PropName : item.id.ToString()).Append(" x").Append(item.num);
			}
		}
		lab.text = text.ToString();
	}

	void Close()
	{
		Action cb = onClose;
		onClose = null;
		GetComponent<UINewDlg>().Hide();
		if (cb != null)
		{
			cb();
		}
	}
}
