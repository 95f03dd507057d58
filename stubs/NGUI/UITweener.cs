// Stand-in for NGUI: tweens that move a factor from 0 to 1 each frame, apply it, and run onFinished at the end.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public Style style;
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	/// <summary>Shapes the factor when set; null is linear.</summary>
	public AnimationCurve animationCurve;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float mFactor;
	float mDirection = 1f;
	float mWait;
	bool mStarted;

	/// <summary>Applies the tween at the factor (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);

	void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(f) : f, isFinished);
	}

	void Update()
	{
		if (!enabled) return;
		float dt = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		if (!mStarted) { mStarted = true; mWait = delay; }
		if (mWait > 0f) { mWait -= dt; return; }
		mFactor += mDirection * (duration > 0f ? dt / duration : 1f);
		if (style == Style.Loop && mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mDirection = -mDirection;
		}
		if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished, this);
		}
		else Sample(mFactor, false);
	}

	void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void ResetToBeginning()
	{
		mFactor = mDirection < 0f ? 1f : 0f;
		mStarted = false;
		Sample(mFactor, false);
	}

	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }
	public void SetOnFinished(EventDelegate del) { EventDelegate.Set(onFinished, del); }
	public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }
	public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }

	/// <summary>Gets or adds the tween on the object and starts it forward from the beginning, once.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		// Unlike NGUI's Begin, this keeps the existing onFinished list and animationCurve; NGUI
		// clears onFinished and installs its own ease curve.
		T t = go.GetComponent<T>();
		if (t == null) t = go.AddComponent<T>();
		t.duration = duration;
		t.style = Style.Once;
		t.mFactor = 0f;
		t.mDirection = 1f;
		t.mStarted = false;
		t.enabled = true;
		return t;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void OnUpdate(float f, bool isFinished) { value = from * (1f - f) + to * f; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition t = Begin<TweenPosition>(go, duration);
		t.from = t.value;
		t.to = pos;
		return t;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate(float f, bool isFinished) { value = from * (1f - f) + to * f; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale t = Begin<TweenScale>(go, duration);
		t.from = t.value;
		t.to = scale;
		return t;
	}
}

/// <summary>Rotates by interpolating the Euler angles component by component.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }
	protected override void OnUpdate(float f, bool isFinished) { value = Quaternion.Euler(from * (1f - f) + to * f); }

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation t = Begin<TweenRotation>(go, duration);
		t.from = t.value.eulerAngles;
		t.to = rot.eulerAngles;
		return t;
	}
}

/// <summary>Fades the UIRect (widget or panel) on the same object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	public float value
	{
		get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : 1f; }
		set { UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = value; }
	}
	protected override void OnUpdate(float f, bool isFinished) { value = from + (to - from) * f; }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha t = Begin<TweenAlpha>(go, duration);
		t.from = t.value;
		t.to = alpha;
		return t;
	}
}
