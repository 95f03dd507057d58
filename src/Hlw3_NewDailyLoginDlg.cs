/*
 * Refresh reads the sign-in state from DailySignInSystem and writes the streak count and one line
 * per day's reward into the two labels. The Sign button shows only when sign-in is possible. Sign
 * claims the reward, redraws, and then opens the award list dialog.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The daily sign-in dialog (UIDlgId.DailyLogin): the reward of each day of the streak, the days
/// signed so far, and Sign, which takes today's reward once a day. Closing it raises
/// EventKey_DailySignClose.
/// </summary>
public class Hlw3_NewDailyLoginDlg : UIDisplayBase
{
	[SerializeField]
	private UILabel days;

	[SerializeField]
	private UILabel awards;

	[SerializeField]
	private GameObject btnSign;

	[SerializeField]
	private GameObject btnClose;

	protected override void Init()
	{
		UIEventListener.Get(btnSign).onClick = delegate { Sign(); };
		UIEventListener.Get(btnClose).onClick = delegate { Close(); };
	}

	protected override void OnShow()
	{
		Refresh();
	}

	void Refresh()
	{
		DailySignInParam p = DailySignInSystem.Instance.GetParams();
		days.text = p.continueDay.ToString();
		StringBuilder text = new StringBuilder();
		for (int i = 0; i < p.awardDict.Count; i++)
		{
			BaseItem item = p.awardDict[i].item;
			PropInfo info = PropManager.Instance.GetPropInfo(item.id);
			if (text.Length > 0)
			{
				text.Append('\n');
			}
			// A missing PropInfo falls back to the item id, so day 3 with item id 5 and count 2
			// reads "3: 5 x2".
			text.Append(i + 1).Append(": ").Append(info != null ? info.PropName : item.id.ToString()).Append(" x").Append(item.num);
			if (i < p.continueDay)
			{
				text.Append(" [v]");
			}
		}
		awards.text = text.ToString();
		btnSign.SetActive(DailySignInSystem.Instance.connectSuccess && DailySignInSystem.Instance.CanSign());
	}

	void Sign()
	{
		List<BaseItem> list = DailySignInSystem.Instance.getAward();
		// Redraws before the null check, so the marks and button update even when getAward returns
		// null.
		Refresh();
		if (list != null)
		{
			UIDlgMount.ShowDlg(UIDlgId.AwardInfoListDlg, Params.Factory.Create(new Tuple<List<BaseItem>, Action>(list, null)));
		}
	}

	void Close()
	{
		GetComponent<UINewDlg>().Hide();
		EventDispatchers.Dispatch(EventKeys.EventKey_DailySignClose, null);
	}
}
