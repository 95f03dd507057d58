// Stand-in for iTween: MoveTo carries an object along a path of points over time and sends its start/update/complete messages.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Hashtable mArgs;
	List<Vector3> mPoints = new List<Vector3>();
	float mLength;
	float mTime;
	float mDelay;
	float mElapsed;
	bool mStarted;

	/// <summary>
	/// Moves in world space along "path" (Transform[] or Vector3[]) or to "position", at "speed" units a
	/// second or over "time" seconds, after "delay". With "movetopath" false a path starts at its first point.
	/// "onstart"/"onupdate"/"oncomplete" name methods sent to their "...target" (default: the mover) with
	/// their "...params". Only linear easing.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.mArgs = (Hashtable)args.Clone();
		object path = args["path"] ?? args["position"];
		if (path is Transform[]) foreach (Transform tr in (Transform[])path) t.mPoints.Add(tr.position);
		else if (path is Vector3[]) t.mPoints.AddRange((Vector3[])path);
		else if (path is Transform) t.mPoints.Add(((Transform)path).position);
		else if (path is Vector3) t.mPoints.Add((Vector3)path);
		if (args["path"] == null || !args.ContainsKey("movetopath") || (bool)args["movetopath"] || t.mPoints.Count == 0)
			t.mPoints.Insert(0, target.transform.position);
		for (int i = 1; i < t.mPoints.Count; i++) t.mLength += Vector3.Distance(t.mPoints[i - 1], t.mPoints[i]);
		t.mTime = args.ContainsKey("speed") ? t.mLength / Convert.ToSingle(args["speed"]) : args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.mDelay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
	}

	/// <summary>Gizmo drawing happens only in the editor.</summary>
	public static void DrawLine(Transform[] line, Color color) { }
	public static void DrawPath(Transform[] path, Color color) { }

	void Update()
	{
		if (mDelay > 0f) { mDelay -= Time.deltaTime; return; }
		if (!mStarted) { mStarted = true; Send("onstart"); }
		mElapsed += Time.deltaTime;
		float f = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		transform.position = PointAt(f * mLength);
		Send("onupdate");
		if (f < 1f) return;
		Destroy(this);
		Send("oncomplete");
	}

	Vector3 PointAt(float distance)
	{
		for (int i = 1; i < mPoints.Count; i++)
		{
			float seg = Vector3.Distance(mPoints[i - 1], mPoints[i]);
			if (distance <= seg && seg > 0f) return Vector3.Lerp(mPoints[i - 1], mPoints[i], distance / seg);
			distance -= seg;
		}
		return mPoints[mPoints.Count - 1];
	}

	void Send(string key)
	{
		string method = mArgs[key] as string;
		if (method == null) return;
		GameObject go = mArgs[key + "target"] as GameObject;
		if (go == null) go = gameObject;
		object arg = mArgs[key + "params"];
		if (arg == null) go.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}
}
