/*
 * Shows a row of collection markers for daily activity 1, one per required count, filled up to the
 * current progress. Init builds the row once. Each show refreshes the sprites, plays a sound on
 * completion and schedules this object's destruction after showTime seconds, and Update drives
 * that schedule. Hiding after completion dispatches a collect-success event.
 */
using System;
using UnityEngine;

public class UICollectProp : UIDisplayBase
{
	private UISprite[] list;

	[SerializeField]
	private int width = 80;

	[SerializeField]
	private Transform junct;

	[SerializeField]
	private UISprite hasPrefab;

	[SerializeField]
	private UISprite noPrefab;

	[SerializeField]
	private float showTime = 2f;

	[SerializeField]
	private AudioClip sound;

	private bool finish;

	private ScheduleObject schedule = ScheduleObject.Create();

	protected override void Init()
	{
		this.hasPrefab.gameObject.SetActive(false);
		this.noPrefab.gameObject.SetActive(false);
		int activityIndex = 1;
		DailyActivityRecord byActivityIndex = DailyActivitySystem.Instance.GetByActivityIndex(activityIndex);
		int countRequest = byActivityIndex.dailyAct.countRequest;
		this.list = new UISprite[countRequest];
		for (int i = 0; i < countRequest; i++)
		{
			UISprite uISprite = CommonFunctions.CreateGO<UISprite>(this.noPrefab);
			CommonFunctions.ResetTransform(uISprite.transform, this.junct);
			// Centres the row on junct: with countRequest 3, i = 0, 1, 2 gives offsets -1, 0 and
			// 1, times width (80 by default).
			float d = (float)i + (float)(1 - countRequest) / 2f;
			uISprite.transform.localPosition = Vector3.right * d * (float)this.width;
			this.list[i] = uISprite;
			uISprite.gameObject.SetActive(true);
		}
	}

	protected override void OnShow()
	{
		this.Refresh();
		// Clearing first keeps a repeated show from stacking a second destroy timer.
		this.schedule.Clear();
		this.schedule.AddSchedule(this.showTime, delegate
		{
			UnityEngine.Object.Destroy(this.gameObject);
		});
	}

	private void Update()
	{
		this.schedule.Update(Time.deltaTime);
	}

	private void Refresh()
	{
		int activityIndex = 1;
		DailyActivityRecord byActivityIndex = DailyActivitySystem.Instance.GetByActivityIndex(activityIndex);
		int curProcess = byActivityIndex.curProcess;
		int countRequest = byActivityIndex.dailyAct.countRequest;
		int num;
		// Slots below curProcess get the collected sprite, capped at countRequest; the while loop
		// then resets the remaining slots to the empty sprite.
		for (num = 0; num < curProcess; num++)
		{
			if (num >= countRequest)
			{
				break;
			}
			this.list[num].spriteName = this.hasPrefab.spriteName;
		}
		while (num < countRequest)
		{
			this.list[num].spriteName = this.noPrefab.spriteName;
			num++;
		}
		if (curProcess == countRequest)
		{
			this.finish = true;
			if (this.sound != null)
			{
				SoundMgr.Instance.playEffect(this.sound, 1f);
			}
		}
		base.gameObject.SetActive(true);
	}

	protected override void OnHide()
	{
		if (this.finish)
		{
			EventDispatchers.Dispatch(EventKeys.EventKey_CollectSuccessTip, null);
		}
	}
}
