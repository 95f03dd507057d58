/*
 * Plays the show tween, waits showTime seconds on the RealTime clock advanced in Update, then
 * plays the hide tween and destroys its own game object when that finishes.
 */
using UnityEngine;

public class SubUICollectSuccess : UIDisplayBase
{
	[SerializeField, Header("显示时间")]
	float showTime;

	[SerializeField]
	UITweener showTween;
	[SerializeField]
	UITweener hideTween;

	ScheduleObject msch = ScheduleObject.Create();

	protected override void Init()
	{
		// Both tweens start disabled, so neither plays until OnShow starts them.
		showTween.enabled = false;
		hideTween.enabled = false;
	}

	protected override void OnShow()
	{
		showTween.PlayForward();
		showTween.SetOnFinished(delegate()
			{
				msch.AddSchedule(showTime, delegate ()
					{
						hideTween.PlayForward();

						hideTween.SetOnFinished(handleOnTweenFinish);
					});
			});
	}

	void Update()
	{
		msch.Update(RealTime.deltaTime);
	}

	public void handleOnTweenFinish()
	{
		Destroy(this.gameObject);
	}
}
