/*
 * Tweens this object's scale when a button's enabled state changes: to one when it is enabled, to
 * the configured scale when it is disabled.
 */
using UnityEngine;

public class UIButtonScaleByEnable : MonoBehaviour {
	
	[SerializeField] private UIButton target;
	[SerializeField] private Vector3 scale;
	[SerializeField] private float duration;

	/// <summary>
	/// Starts true, so a button that is already enabled triggers no tween.
	/// </summary>
	private bool lastState = true;

	// Use this for initialization
	void Start () {
		if (! target) {
			target = GetComponent<UIButton>();
			if(target == null)
			{
				enabled = false;
			}
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		bool state = target.isEnabled;
		if (state != lastState) {
			lastState = state;
			TweenScale.Begin(gameObject, duration,state?Vector3.one: scale);
		}
	}
}
