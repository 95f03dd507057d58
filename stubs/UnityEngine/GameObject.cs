// Stand-in for the Unity engine: GameObject, its component list, activation and the scene list.
using System;
using System.Collections.Generic;
namespace UnityEngine {
	public sealed class GameObject : Object {
		static readonly List<GameObject> scene = new List<GameObject>();
		internal static bool makingTemplate;
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene, keep, activeH;
		bool self = true;
		Transform tr;
		public int layer;
		/// <summary>
		/// Any string can be stored here, unlike Unity, which throws when a tag is not defined in
		/// the tag list.
		/// </summary>
		public string tag = "Untagged";
		public bool isStatic;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] types) {
			this.name = name;
			tr = new Transform();
			Attach(tr);
			if (!makingTemplate) { inScene = true; scene.Add(this); activeH = true; }
			foreach (Type t in types) AddComponent(t);
		}
		internal static List<GameObject> SceneObjects() { return new List<GameObject>(scene); }
		public static GameObject[] GetSceneObjects() { return scene.ToArray(); }
		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool activeInHierarchy { get { return inScene && Chain; } }
		bool Chain { get { return self && (tr.parent == null || tr.parent.gameObject.Chain); } }
		public void SetActive(bool value) { if (self != value) { self = value; Refresh(); } }
		public void SetActiveRecursively(bool value) { foreach (Transform t in GetComponentsInChildren<Transform>(true)) t.gameObject.self = value; Refresh(); }

		void Attach(Component c) { c.go = this; components.Add(c); }
		internal void ReplaceTransform(Transform n) {
			Transform o = tr;
			n.CopyFrom(o);
			n.parentT = o.parentT;
			if (n.parentT != null) n.parentT.children[n.parentT.children.IndexOf(o)] = n;
			n.children.AddRange(o.children);
			foreach (Transform c in n.children) c.parentT = n;
			components[components.IndexOf(o)] = n; n.go = this; tr = n;
			o.destroyed = true;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string type) { return AddComponent(Messages.FindType(type, typeof(Component))); }
		public Component AddComponent(Type t) {
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type q in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (q != null && GetComponent(q) == null) AddComponent(q);
			if (typeof(Transform).IsAssignableFrom(t)) {
				if (t.IsInstanceOfType(tr)) return tr;
				ReplaceTransform((Transform)Activator.CreateInstance(t, true));
				return tr;
			}
			Component c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			if (activeH) Wake(c);
			return c;
		}
		internal void AddLoaded(Component c) { Attach(c); }
		internal static void Wake(Component c) {
			if (!c.awoken) { c.awoken = true; Messages.Send(c, "Awake"); }
			if (c.destroyed || c.go == null || !c.go.activeH) return;
			if (c is Behaviour && ((Behaviour)c).enabled) Messages.Send(c, "OnEnable");
		}
		// Sends Awake/OnEnable/OnDisable to the objects whose active-in-hierarchy state changed.
		internal void Refresh() {
			bool now = activeInHierarchy;
			if (now != activeH) {
				activeH = now;
				foreach (Component c in components.ToArray()) {
					if (c.destroyed) continue;
					if (now) Wake(c);
					else {
						if (c.awoken && c is Behaviour && ((Behaviour)c).enabled) Messages.Send(c, "OnDisable");
						PlayerLoop.StopAll(c);
					}
				}
			}
			foreach (Transform ch in tr.Children()) ch.gameObject.Refresh();
		}
		internal void EnterScene() {
			if (inScene) return;
			inScene = true; scene.Add(this);
			foreach (Transform ch in tr.Children()) ch.gameObject.EnterScene();
		}
		internal override void DestroyNow() {
			if (destroyed) return;
			foreach (Transform ch in tr.Children()) ch.gameObject.DestroyNow();
			foreach (Component c in components.ToArray()) if (!(c is Transform)) c.DestroyNow();
			if (tr.parent != null) tr.parent.children.Remove(tr);
			tr.parentT = null;
			tr.destroyed = true;
			components.Clear();
			scene.Remove(this);
			destroyed = true;
		}

		public Component GetComponent(Type t) { foreach (Component c in components) if (t.IsInstanceOfType(c)) return c; return null; }
		public Component GetComponent(string t) { foreach (Component c in components) if (c.GetType().Name == t || c.GetType().FullName == t) return c; return null; }
		public T GetComponent<T>() { foreach (Component c in components) if (c is T) return (T)(object)c; return default(T); }
		public T[] GetComponents<T>() { List<T> r = new List<T>(); foreach (Component c in components) if (c is T) r.Add((T)(object)c); return r.ToArray(); }
		public Component[] GetComponents(Type t) { List<Component> r = new List<Component>(); foreach (Component c in components) if (t.IsInstanceOfType(c)) r.Add(c); return r.ToArray(); }
		void Collect(Type t, bool inactive, List<Component> r, bool first) {
			if (!inactive && !Chain) return;
			foreach (Component c in components) if (t.IsInstanceOfType(c)) { r.Add(c); if (first) return; }
			foreach (Transform ch in tr.Children()) { if (first && r.Count > 0) return; ch.gameObject.Collect(t, inactive, r, first); }
		}
		public Component[] GetComponentsInChildren(Type t, bool inactive = false) { List<Component> r = new List<Component>(); Collect(t, inactive, r, false); return r.ToArray(); }
		public Component GetComponentInChildren(Type t) { List<Component> r = new List<Component>(); Collect(t, false, r, true); return r.Count > 0 ? r[0] : null; }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool inactive) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), inactive), c => (T)(object)c); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool inactive) { List<Component> r = new List<Component>(); Collect(typeof(T), inactive, r, true); return r.Count > 0 ? (T)(object)r[0] : default(T); }
		public Component GetComponentInParent(Type t) { for (Transform p = tr; p != null; p = p.parent) { Component c = p.gameObject.GetComponent(t); if (c != null) return c; } return null; }
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public void SendMessage(string m, object arg = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) {
			bool got = false;
			if (inScene && !activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Messages.Has(c, m)) { got = true; Messages.Call(c, m, arg, arg != null); }
			if (!got && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + m + " has no receiver!");
		}
		public void SendMessage(string m, SendMessageOptions o) { SendMessage(m, null, o); }
		/// <summary>
		/// The option is ignored and each object is sent DontRequireReceiver, so no error is logged
		/// when nothing answers, while Unity logs one under RequireReceiver.
		/// </summary>
		public void SendMessageUpwards(string m, object arg = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) {
			for (Transform p = tr; p != null; p = p.parent) p.gameObject.SendMessage(m, arg, SendMessageOptions.DontRequireReceiver);
		}
		public void BroadcastMessage(string m, object arg = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) {
			// As in SendMessageUpwards, the option is dropped here, so a broadcast that nobody
			// receives stays silent.
			foreach (Transform t in GetComponentsInChildren<Transform>()) t.gameObject.SendMessage(m, arg, SendMessageOptions.DontRequireReceiver);
		}
		public void BroadcastMessage(string m, SendMessageOptions o) { BroadcastMessage(m, null, o); }
		public bool CompareTag(string t) { return tag == t; }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		// A name, or a path when it holds '/' (from a root when it starts with '/'); active objects only.
		public static GameObject Find(string name) {
			string p = name.TrimStart('/');
			foreach (GameObject g in scene) {
				if (!g.activeInHierarchy) continue;
				if (name.IndexOf('/') < 0) { if (g.name == name) return g; continue; }
				if (name[0] == '/' && g.tr.parent != null) continue;
				int i = p.IndexOf('/');
				if (i < 0 ? g.name == p : g.name == p.Substring(0, i)) {
					Transform t = i < 0 ? g.tr : g.tr.Find(p.Substring(i + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { GameObject[] a = FindGameObjectsWithTag(tag); return a.Length > 0 ? a[0] : null; }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return scene.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}
}
