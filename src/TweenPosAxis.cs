using UnityEngine;

/// <summary>
/// Tweens the local position along one axis from `from` to `to`.
/// </summary>
public class TweenPosAxis : UITweener
{
	public enum Axis
	{
		x,
		y,
		z
	}

	public Axis axis = Axis.y;
	public float from;
	public float to;

	public float value
	{
		get
		{
			Vector3 p = transform.localPosition;
			return axis == Axis.x ? p.x : axis == Axis.y ? p.y : p.z;
		}
		set
		{
			Vector3 p = transform.localPosition;
			if (axis == Axis.x) p.x = value;
			else if (axis == Axis.y) p.y = value;
			else p.z = value;
			transform.localPosition = p;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from + (to - from) * factor;
	}

	/// <summary>
	/// Moves go by offset along axis over duration seconds, from where it is now.
	/// </summary>
	public static TweenPosAxis Begin(GameObject go, float duration, float offset, Axis axis)
	{
		TweenPosAxis t = Begin<TweenPosAxis>(go, duration);
		t.axis = axis;
		t.from = t.value;
		t.to = t.from + offset;
		return t;
	}
}
