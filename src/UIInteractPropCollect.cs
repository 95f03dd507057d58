/*
 * When a prop event arrives, opens the collect display only if daily activity 1 exists and its
 * extra parameter equals the prop's index.
 */
using System;
using UnityEngine;

[Serializable]
public class UIInteractPropCollect : SubUIInteractOnProp
{
	protected override void handleOnEvent(PropInfo info)
	{
		int activityIndex = 1;
		DailyActivityRecord byActivityIndex = DailyActivitySystem.Instance.GetByActivityIndex(activityIndex);
		if (byActivityIndex == null || byActivityIndex.dailyAct.extraParam != info.PropIndex)
		{
			return;
		}
		this.CreateSubUI<UICollectProp>().gameObject.SetActive(true);
	}
}
