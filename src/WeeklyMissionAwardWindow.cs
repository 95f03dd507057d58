using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The weekly collect award window, queued after a stage when a week's target was reached: it
/// gives every award reached and not yet taken, lists them, and Ok goes on to the next window of
/// the stage end.
/// </summary>
public class WeeklyMissionAwardWindow : UIDisplayBase
{
	[SerializeField]
	private UILabel lab;

	[SerializeField]
	private GameObject btnOk;

	protected override void Init()
	{
		UIEventListener.Get(btnOk).onClick = delegate { EventDispatchers.Dispatch(EventKeys.EventKey_NextWindowNode, null); };
	}

	protected override void OnShow()
	{
		List<BaseItem> items = WeeklyCollectSystem.Instance.GetAward();
		StringBuilder text = new StringBuilder();
		if (items != null)
		{
			foreach (BaseItem item in items)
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
}
