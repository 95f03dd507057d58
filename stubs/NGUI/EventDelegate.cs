// Stand-in for NGUI: EventDelegate, a callback or a method found by name on a target, run in lists.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();
	public MonoBehaviour target;
	public string methodName;
	/// <summary>Arguments set in the view, one per parameter of the method.</summary>
	public Parameter[] parameters;
	Callback mCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	/// <summary>Runs the callback or the named method; a parameter of the sender's type receives the sender.</summary>
	public bool Execute(object sender = null)
	{
		if (mCallback != null) { mCallback(); return true; }
		if (target == null || string.IsNullOrEmpty(methodName)) return false;
		MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) return false;
		ParameterInfo[] ps = m.GetParameters();
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
		{
			Type t = ps[i].ParameterType;
			object given = parameters != null && i < parameters.Length && parameters[i] != null ? parameters[i].obj : null;
			args[i] = t.IsInstanceOfType(given) ? given : t.IsInstanceOfType(sender) ? sender : (t.IsValueType ? Activator.CreateInstance(t) : null);
		}
		m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		return true;
	}

	public static void Execute(List<EventDelegate> list, object sender = null)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) if (d != null) d.Execute(sender);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	public static void Add(List<EventDelegate> list, EventDelegate del) { if (del != null && !list.Contains(del)) list.Add(del); }

	public static void Set(List<EventDelegate> list, Callback callback) { list.Clear(); Add(list, callback); }
	public static void Set(List<EventDelegate> list, EventDelegate del) { list.Clear(); Add(list, del); }

	public static bool Remove(List<EventDelegate> list, Callback callback) { return list.RemoveAll(d => d != null && d.mCallback == callback) > 0; }
	public static bool Remove(List<EventDelegate> list, EventDelegate del) { return list.Remove(del); }

	public class Parameter
	{
		public UnityEngine.Object obj;
	}
}
