// Stand-in for NGUI: UICamera delivers a tap or a held press (OnPress true, OnPress false, OnClick) to an object and the generic handler, and a swipe over no widget to the generic handler.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public GameObject current;
		public GameObject pressed;
	}

	/// <summary>Receives a copy of every notification sent to the touched objects.</summary>
	public static GameObject genericEventHandler;
	/// <summary>The touch being processed, or null outside event delivery.</summary>
	public static MouseOrTouch currentTouch;

	static GameObject mPressed;

	/// <summary>
	/// Taps the object as a finger would (Press, then Release): refused (false) when it is inactive,
	/// its collider is off or its button is disabled.
	/// </summary>
	public static bool Click(GameObject go)
	{
		return Press(go) && Release();
	}

	/// <summary>
	/// Puts a finger down on the object (OnPress true) until Release; refused as Click is.
	/// </summary>
	public static bool Press(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider c = go.GetComponent<Collider>();
		if (c != null && !c.enabled) return false;
		UIButton b = go.GetComponent<UIButton>();
		if (b != null && !b.isEnabled) return false;
		mPressed = go;
		Touch(go, "OnPress", true);
		return true;
	}

	/// <summary>
	/// Lifts the finger from the pressed object: OnPress false, then OnClick. False when nothing is pressed.
	/// </summary>
	public static bool Release()
	{
		GameObject go = mPressed;
		mPressed = null;
		if (go == null) return false;
		Touch(go, "OnPress", false);
		Touch(go, "OnClick", null);
		return true;
	}

	static void Touch(GameObject go, string message, object arg)
	{
		currentTouch = new MouseOrTouch();
		currentTouch.current = go;
		currentTouch.pressed = go;
		try { Notify(go, message, arg); }
		finally { currentTouch = null; }
	}

	/// <summary>
	/// Swipes a finger by delta (pixels, y up) where no widget is: the press, the drag and the release
	/// reach only the generic handler, with the touch's totalDelta set.
	/// </summary>
	public static void Swipe(Vector2 delta)
	{
		currentTouch = new MouseOrTouch();
		try
		{
			Notify(null, "OnPress", true);
			currentTouch.delta = delta;
			currentTouch.totalDelta = delta;
			Notify(null, "OnDrag", delta);
			Notify(null, "OnPress", false);
		}
		finally { currentTouch = null; }
	}

	static void Notify(GameObject go, string message, object arg)
	{
		if (go != null && go.activeInHierarchy) Send(go, message, arg);
		if (genericEventHandler != null && genericEventHandler != go) Send(genericEventHandler, message, arg);
	}

	static void Send(GameObject go, string message, object arg)
	{
		if (arg == null) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public VoidDelegate onDoubleClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
