/*
 * Guide event whose result check currently always returns false.
 */
using UnityEngine;

public class GuideEvent_SelectRole : GuideEvent
{
	public override bool CheckGuideResult(GameObject widget)
	{
		return default(bool);
	}
}
