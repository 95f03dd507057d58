// Stand-in for NGUI: a scroll view moves its panel's content; SpringPanel glides a panel to a target position.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	Vector3 mStartPos;
	Vector2 mStartOffset;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	void Awake()
	{
		mStartPos = transform.localPosition;
		UIPanel p = panel;
		if (p != null) mStartOffset = p.clipOffset;
	}

	/// <summary>Moves the content by the offset; the clip region follows so the view stays put.</summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
		UIPanel p = panel;
		if (p != null) p.clipOffset = p.clipOffset - new Vector2(relative.x, relative.y);
	}

	/// <summary>Back to the position the view started at.</summary>
	public void ResetPosition()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
		MoveRelative(mStartPos - transform.localPosition);
	}

	/// <summary>Content bounds are not measured without drawing, so there is nothing to restrict.</summary>
	public bool RestrictWithinBounds(bool instant) { return false; }
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
	public Vector3 target;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		if (!enabled) return;
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * RealTime.deltaTime));
		bool done = (after - target).magnitude < 0.01f;
		if (done) after = target;
		transform.localPosition = after;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.clipOffset = p.clipOffset - new Vector2(after.x - before.x, after.y - before.y);
		if (!done) return;
		enabled = false;
		if (onFinished != null) onFinished();
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
