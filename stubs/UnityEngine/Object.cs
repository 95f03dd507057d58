// Stand-in for the Unity engine: Object, Component, Behaviour, MonoBehaviour, ScriptableObject and message dispatch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		static int nextId;
		int id = ++nextId;
		string objName = "";
		internal bool destroyed;
		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return id; }
		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool an = !Alive(a), bn = !Alive(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }

		public static void Destroy(Object o) { Destroy(o, 0); }
		public static void Destroy(Object o, float t) { if (Alive(o)) PlayerLoop.ScheduleDestroy(o, t); }
		public static void DestroyImmediate(Object o) { DestroyImmediate(o, false); }
		/// <summary>
		/// allowAssets is ignored and anything alive is destroyed, whereas Unity refuses to destroy
		/// an asset unless the flag is true.
		/// </summary>
		public static void DestroyImmediate(Object o, bool allowAssets) { if (Alive(o)) o.DestroyNow(); }
		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		internal virtual void DestroyNow() { destroyed = true; }
		internal Object Copy() { Object o = (Object)MemberwiseClone(); o.id = ++nextId; o.destroyed = false; return o; }

		public static Object Instantiate(Object o) { return Views.Clone(o, null, null, null); }
		public static Object Instantiate(Object o, Vector3 pos, Quaternion rot) { return Views.Clone(o, null, pos, rot); }
		public static Object Instantiate(Object o, Transform parent) { return Views.Clone(o, parent, null, null); }
		public static T Instantiate<T>(T o) where T : Object { return (T)Views.Clone(o, null, null, null); }
		public static T Instantiate<T>(T o, Vector3 pos, Quaternion rot) where T : Object { return (T)Views.Clone(o, null, pos, rot); }
		public static T Instantiate<T>(T o, Transform parent) where T : Object { return (T)Views.Clone(o, parent, null, null); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type t) { Object[] a = FindObjectsOfType(t); return a.Length > 0 ? a[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
		public static Object[] FindObjectsOfType(Type t) {
			List<Object> r = new List<Object>();
			foreach (GameObject go in GameObject.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				if (t.IsInstanceOfType(go)) r.Add(go);
				foreach (Component c in go.components) if (t.IsInstanceOfType(c)) r.Add(c);
			}
			return r.ToArray();
		}
	}

	public class Component : Object {
		internal GameObject go;
		internal bool awoken, started;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go != null) go.name = value; else base.name = value; } }
		/// <summary>
		/// Setting accepts any string, unlike Unity, which throws for a tag that is not defined.
		/// </summary>
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string t) { return go.tag == t; }
		public Component GetComponent(Type t) { return go.GetComponent(t); }
		public Component GetComponent(string t) { return go.GetComponent(t); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public Component[] GetComponents(Type t) { return go.GetComponents(t); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool inactive) { return go.GetComponentInChildren<T>(inactive); }
		public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool inactive) { return go.GetComponentsInChildren<T>(inactive); }
		public Component[] GetComponentsInChildren(Type t, bool inactive = false) { return go.GetComponentsInChildren(t, inactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public Component GetComponentInParent(Type t) { return go.GetComponentInParent(t); }
		public void SendMessage(string m, object arg = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { go.SendMessage(m, arg, o); }
		public void SendMessage(string m, SendMessageOptions o) { go.SendMessage(m, null, o); }
		public void SendMessageUpwards(string m, object arg = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(m, arg, o); }
		public void BroadcastMessage(string m, object arg = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(m, arg, o); }
		public void BroadcastMessage(string m, SendMessageOptions o) { go.BroadcastMessage(m, null, o); }
		public Animation animation { get { return go.GetComponent<Animation>(); } }
		public Camera camera { get { return go.GetComponent<Camera>(); } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public Collider collider { get { return go.GetComponent<Collider>(); } }
		public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return go.GetComponent<ParticleSystem>(); } }
		internal virtual void Tick(float dt) { }
		internal override void DestroyNow() {
			if (destroyed) return;
			if (this is Transform && go != null && !go.destroyed) { go.DestroyNow(); return; }
			if (awoken && go != null && go.activeInHierarchy && this is Behaviour && ((Behaviour)this).enabled) Messages.Send(this, "OnDisable");
			if (awoken) Messages.Send(this, "OnDestroy");
			PlayerLoop.StopAll(this);
			if (go != null) go.components.Remove(this);
			destroyed = true;
		}
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				if (awoken && go != null && go.activeInHierarchy) Messages.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return on && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		public bool useGUILayout = true;
		public Coroutine StartCoroutine(IEnumerator e) { return PlayerLoop.Start(this, e, null); }
		public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
		public Coroutine StartCoroutine(string method, object arg) {
			IEnumerator e = Messages.Call(this, method, arg, true) as IEnumerator;
			return e == null ? null : PlayerLoop.Start(this, e, method);
		}
		public Coroutine StartCoroutine_Auto(IEnumerator e) { return StartCoroutine(e); }
		public void StopCoroutine(string method) { PlayerLoop.Stop(this, method, null); }
		public void StopCoroutine(IEnumerator e) { PlayerLoop.Stop(this, null, e); }
		public void StopCoroutine(Coroutine c) { if (c != null) c.done = true; }
		public void StopAllCoroutines() { PlayerLoop.StopAll(this); }
		public void Invoke(string method, float time) { PlayerLoop.AddInvoke(this, method, time, -1); }
		public void InvokeRepeating(string method, float time, float rate) { PlayerLoop.AddInvoke(this, method, time, rate); }
		public void CancelInvoke() { PlayerLoop.CancelInvoke(this, null); }
		public void CancelInvoke(string method) { PlayerLoop.CancelInvoke(this, method); }
		public bool IsInvoking() { return PlayerLoop.IsInvoking(this, null); }
		public bool IsInvoking(string method) { return PlayerLoop.IsInvoking(this, method); }
		public static void print(object m) { Debug.Log(m); }
	}

	public class ScriptableObject : Object {
		public static ScriptableObject CreateInstance(Type t) {
			ScriptableObject s = (ScriptableObject)Activator.CreateInstance(t, true);
			s.name = "";
			Messages.Send(s, "Awake"); Messages.Send(s, "OnEnable");
			return s;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(string type) { return CreateInstance(Messages.FindType(type, typeof(ScriptableObject))); }
		internal override void DestroyNow() { if (!destroyed) { Messages.Send(this, "OnDisable"); Messages.Send(this, "OnDestroy"); } destroyed = true; }
	}

	// Finds and calls message methods by name, at any access level, as the engine does.
	internal static class Messages {
		static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		public static MethodInfo Find(Type t, string name) {
			string key = t.AssemblyQualifiedName + ":" + name;
			MethodInfo m;
			if (cache.TryGetValue(key, out m)) return m;
			for (Type b = t; b != null && m == null && b != typeof(Object); b = b.BaseType)
				foreach (MethodInfo mi in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.ContainsGenericParameters) { m = mi; if (mi.GetParameters().Length == 0) break; }
			cache[key] = m;
			return m;
		}
		public static bool Has(object o, string name) { return Find(o.GetType(), name) != null; }
		public static object Call(object o, string name, object arg, bool withArg) {
			MethodInfo m = Find(o.GetType(), name);
			if (m == null) return null;
			try {
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new object[] { withArg || arg != null ? arg : (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
				return m.Invoke(o, args);
			} catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}
		public static void Send(object o, string name) {
			object r = Call(o, name, null, false);
			MonoBehaviour mb = o as MonoBehaviour;
			if (r is IEnumerator && mb != null) mb.StartCoroutine((IEnumerator)r);
		}
		// A type by full or short name across the loaded assemblies, deriving from the given base.
		public static Type FindType(string name, Type baseType) {
			Type t = null;
			string key = baseType.FullName + ":" + name;
			lock (types) {
				if (types.TryGetValue(key, out t)) return t;
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
					Type[] all;
					try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
					foreach (Type x in all)
						if (x != null && (x.FullName == name || x.Name == name) && baseType.IsAssignableFrom(x) && (t == null || x.FullName == name)) t = x;
				}
				types[key] = t;
			}
			return t;
		}
	}
}
