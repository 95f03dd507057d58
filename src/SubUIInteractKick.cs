/*
 * On each event, creates a kick-ball tip and passes it the event's Vector3.
 */
using UnityEngine;

[System.Serializable]
public class SubUIInteractKick : SubUIInteractOnEvent
{
	protected override void OnEventCB(Events.IEvent e)
	{
		SubUIKickBallTip tip = CreateSubUI<SubUIKickBallTip>();
		tip.SetParam(e.getVec3());
	}
}
