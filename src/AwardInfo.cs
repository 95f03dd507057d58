using System;
using System.Collections.Generic;

/// <summary>
/// Shows awarded items in the award list dialog.
/// </summary>
public static class AwardInfo
{
	/// <summary>
	/// onClose runs when the dialog is closed.
	/// </summary>
	public static void ShowAward(BaseItem item, Action onClose)
	{
		List<BaseItem> list = new List<BaseItem>();
		list.Add(item);
		ShowAwardList(list, onClose);
	}

	public static void ShowAwardList(List<BaseItem> items, Action onClose = null)
	{
		UIDlgMount.ShowDlg(UIDlgId.AwardInfoListDlg, Params.Factory.Create((object)new Tuple<List<BaseItem>, Action>(items, onClose)));
	}
}
