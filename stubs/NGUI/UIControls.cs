// Stand-in for NGUI: buttons, toggles, inputs, popup lists and progress bars hold their state and run their event lists.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }
	public State state;
	/// <summary>
	/// Only records the state here; NGUI's button also tweens its target to the colour of that
	/// state.
	/// </summary>
	protected virtual void OnPress(bool isPressed) { if (state != State.Disabled) state = isPressed ? State.Pressed : State.Normal; }
}

public class UIButton : UIButtonColor
{
	static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	bool mDisabled;

	/// <summary>The sprite shown in the normal state (the UISprite on this object).</summary>
	public string normalSprite
	{
		get { UISprite s = GetComponent<UISprite>(); return s != null ? s.spriteName : null; }
		set { UISprite s = GetComponent<UISprite>(); if (s != null) s.spriteName = value; }
	}

	public bool isEnabled
	{
		get { Collider c = GetComponent<Collider>(); return enabled && !mDisabled && (c == null || c.enabled); }
		set
		{
			mDisabled = !value;
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			state = value ? State.Normal : State.Disabled;
		}
	}

	void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick, this); }
		finally { current = null; }
	}
}

public class UIToggle : MonoBehaviour
{
	static List<UIToggle> list = new List<UIToggle>();
	/// <summary>Toggles sharing a non-zero group are exclusive: clicking the one that is on keeps it on.</summary>
	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			if (value && group != 0)
				foreach (UIToggle t in list.ToArray())
					if (t != this && t.group == group && t.mValue) t.value = false;
			mValue = value;
			EventDelegate.Execute(onChange, this);
		}
	}

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }
	void Start() { if (startsActive) value = true; }

	void OnClick()
	{
		if (!enabled || (group != 0 && mValue)) return;
		value = !mValue;
	}
}

public class UIInput : MonoBehaviour
{
	/// <summary>Shows the value.</summary>
	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			if (label != null) label.text = value;
			EventDelegate.Execute(onChange, this);
		}
	}

	/// <summary>Ends typing as the return key does: runs onSubmit.</summary>
	public void Submit() { EventDelegate.Execute(onSubmit, this); }
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue;

	public string value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			EventDelegate.Execute(onChange, this);
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	float mValue = 1f;
	/// <summary>
	/// Setting the value only clamps it to 0..1 here; NGUI's progress bar also redraws and runs its
	/// onChange list, which this stub does not have.
	/// </summary>
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }
