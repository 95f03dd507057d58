/*
 * Fires OnEvent after a press is held for holdTime seconds without moving. OnPress arms the hold
 * or cancels it on release. OnDrag cancels once the touch has moved over 20 pixels on either axis.
 * Update counts down with RealTime and fires at most once per press.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIHoldButton : MonoBehaviour
{

    /// <summary>
    /// 持续按压时间
    /// </summary>
    [SerializeField]
    [Header("持续按压时间")]
    private float holdTime= 1.0f;

    [SerializeField]
    List<EventDelegate> OnEvent;

    private bool validPress;

    private float leftTime;

    void OnPress(bool press)
    {
        validPress = press;
        if (press)
        {
            leftTime = holdTime;
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (validPress && UICamera.currentTouch != null)
        {
            Vector2 v = UICamera.currentTouch.totalDelta;
            if (Mathf.Abs(v.x) > 20 || Mathf.Abs(v.y) > 20)
            {
                validPress = false;
            }
        }
    }

    void Update()
	{
        if (validPress)
        {
            leftTime -= RealTime.deltaTime;
            if (leftTime < 0)
            {
                validPress = false;
                EventDelegate.Execute(OnEvent);
            }
        }
	}
}
