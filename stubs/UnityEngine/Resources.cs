// Stand-in for the Unity engine: Resources.Load of views, assets, text files and art placeholders, and Instantiate's copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
namespace UnityEngine {
	public static class Resources {
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string[] textExt = { ".txt", ".bytes", ".xml", ".json", ".csv", ".html", ".htm", ".yaml" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		// One object per path (a view, asset or text file); art placeholders one per path and type.
		public static Object Load(string path, Type type) {
			Object o;
			if (!cache.TryGetValue(path, out o) || !Object.Alive(o)) {
				o = Read(path);
				if (o != null) cache[path] = o;
			}
			if (o is GameObject && typeof(Component).IsAssignableFrom(type)) return ((GameObject)o).GetComponent(type);
			if (o != null) return type.IsInstanceOfType(o) ? o : null;
			// When no file matches the path, Unity's Resources.Load returns null. This stub
			// returns null only for abstract types, GameObject, TextAsset, components and
			// ScriptableObjects. For any other type it makes a new instance named after the last
			// path segment and keeps it per path and type.
			if (type.IsAbstract || type == typeof(GameObject) || type == typeof(TextAsset) || typeof(Component).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type)) return null;
			string key = path + "|" + type.FullName;
			if (!cache.TryGetValue(key, out o)) { o = (Object)Activator.CreateInstance(type, true); o.name = Path.GetFileName(path); cache[key] = o; }
			return o;
		}
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
		public static Object[] LoadAll(string path, Type type) {
			List<Object> r = new List<Object>();
			string dir = Path.Combine(Application.resourcesFolder, path);
			if (Directory.Exists(dir)) {
				HashSet<string> seen = new HashSet<string>();
				List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
				files.Sort(StringComparer.Ordinal);
				foreach (string f in files) {
					string rel = Path.GetRelativePath(Application.resourcesFolder, f).Replace('\\', '/');
					rel = Strip(rel);
					// Only view and asset JSON files and the listed text extensions are picked up
					// here, and other files are skipped. Unity's LoadAll also returns the folder's
					// other assets, such as textures and audio.
					if (rel == null || !seen.Add(rel)) continue;
					Object o = Load(rel, type);
					if (o != null && type.IsInstanceOfType(o)) r.Add(o);
				}
			} else { Object o = Load(path, type); if (o != null) r.Add(o); }
			return r.ToArray();
		}
		static string Strip(string rel) {
			foreach (string s in new[] { ".prefab.json", ".asset.json" }) if (rel.EndsWith(s)) return rel.Substring(0, rel.Length - s.Length);
			string e = Path.GetExtension(rel);
			return Array.IndexOf(textExt, e.ToLowerInvariant()) >= 0 ? rel.Substring(0, rel.Length - e.Length) : null;
		}
		/// <summary>
		/// This only forgets the cache entries that hold this object, so a later Load of its path
		/// reads the file again and gives a different object. References to the old object keep
		/// pointing at the old copy.
		/// </summary>
		public static void UnloadAsset(Object o) { foreach (KeyValuePair<string, Object> p in new List<KeyValuePair<string, Object>>(cache)) if (p.Value == (object)o) cache.Remove(p.Key); }
		/// <summary>
		/// The whole cache is cleared, used or not, and the operation returned is already marked
		/// done with progress 1. Unity's call unloads only assets that nothing uses and finishes
		/// over later frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { cache.Clear(); return new AsyncOperation(); }

		static Object Read(string path) {
			string full = Path.Combine(Application.resourcesFolder, path), name = Path.GetFileName(path);
			if (File.Exists(full + ".prefab.json")) return Views.Prefab(File.ReadAllText(full + ".prefab.json"), name);
			if (File.Exists(full + ".asset.json")) return Views.Asset(File.ReadAllText(full + ".asset.json"), name);
			foreach (string e in textExt)
				if (File.Exists(full + e)) return new TextAsset(File.ReadAllBytes(full + e)) { name = name };
			return null;
		}
	}
	public class AsyncOperation : YieldInstruction { public bool isDone = true; public float progress = 1; public int priority; public bool allowSceneActivation = true; }

	// Builds template objects from view files and copies objects for Instantiate.
	internal static class Views {
		const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly JsonDocumentOptions opts = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

		public static GameObject Prefab(string json, string name) {
			using (JsonDocument d = JsonDocument.Parse(json, opts)) {
				List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
				GameObject root;
				GameObject.makingTemplate = true;
				try { root = Build(d.RootElement, null, pending); } finally { GameObject.makingTemplate = false; }
				if (!d.RootElement.TryGetProperty("name", out _)) root.name = name;
				foreach (KeyValuePair<Component, JsonElement> p in pending) SetFields(p.Key, p.Value, root);
				return root;
			}
		}
		static GameObject Build(JsonElement e, Transform parent, List<KeyValuePair<Component, JsonElement>> pending) {
			JsonElement v;
			GameObject g = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject");
			if (e.TryGetProperty("active", out v) && v.ValueKind == JsonValueKind.False) g.SetActive(false);
			if (e.TryGetProperty("tag", out v)) g.tag = v.GetString();
			if (e.TryGetProperty("layer", out v)) g.layer = v.GetInt32();
			if (parent != null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
			if (e.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray()) {
					string tn = c.GetProperty("type").GetString();
					Type t = Messages.FindType(tn, typeof(Component));
					if (t == null || !typeof(Component).IsAssignableFrom(t)) { Debug.LogWarning("View component type not found: " + tn); continue; }
					Component comp = typeof(Transform).IsAssignableFrom(t) ? g.AddComponent(t) : (Component)Activator.CreateInstance(t, true);
					if (!(comp is Transform)) g.AddLoaded(comp);
					JsonElement f;
					if (c.TryGetProperty("fields", out f)) pending.Add(new KeyValuePair<Component, JsonElement>(comp, f));
				}
			if (e.TryGetProperty("children", out v)) foreach (JsonElement c in v.EnumerateArray()) Build(c, g.transform, pending);
			return g;
		}
		public static Object Asset(string json, string name) {
			using (JsonDocument d = JsonDocument.Parse(json, opts)) {
				string tn = d.RootElement.GetProperty("type").GetString();
				Type t = Messages.FindType(tn, typeof(ScriptableObject));
				if (t == null || !typeof(ScriptableObject).IsAssignableFrom(t)) { Debug.LogWarning("Asset type not found: " + tn); return null; }
				ScriptableObject s = (ScriptableObject)Activator.CreateInstance(t, true);
				s.name = name;
				JsonElement f;
				if (d.RootElement.TryGetProperty("fields", out f)) SetFields(s, f, null);
				Messages.Send(s, "Awake"); Messages.Send(s, "OnEnable");
				return s;
			}
		}
		static void SetFields(object target, JsonElement fields, GameObject root) {
			foreach (JsonProperty p in fields.EnumerateObject()) {
				Type ft; Action<object> set;
				if (!Member(target, p.Name, out ft, out set)) { Debug.LogWarning("View field not found: " + target.GetType().Name + "." + p.Name); continue; }
				try { set(Value(p.Value, ft, root)); }
				catch (Exception e) { Debug.LogWarning("View field " + target.GetType().Name + "." + p.Name + ": " + e.Message); }
			}
		}
		static bool Member(object target, string name, out Type ft, out Action<object> set) {
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				FieldInfo f = t.GetField(name, Inst);
				if (f != null && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))) { ft = f.FieldType; set = v => f.SetValue(target, v); return true; }
				PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0) { ft = p.PropertyType; set = v => p.SetValue(target, v); return true; }
			}
			ft = null; set = null;
			return false;
		}
		static float[] Nums(JsonElement e) { List<float> l = new List<float>(); foreach (JsonElement x in e.EnumerateArray()) l.Add(x.GetSingle()); while (l.Count < 4) l.Add(l.Count == 3 ? 1 : 0); return l.ToArray(); }
		static object Value(JsonElement e, Type t, GameObject root) {
			if (e.ValueKind == JsonValueKind.Null) return null;
			Type under = Nullable.GetUnderlyingType(t);
			if (under != null) t = under;
			JsonElement r;
			if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty("ref", out r)) {
				if (root == null) return Resources.Load(r.GetString(), t);
				Transform tr = root.transform.Find(r.GetString());
				if (tr == null) { Debug.LogWarning("View reference not found: " + r.GetString()); return null; }
				JsonElement ct;
				Type want = e.TryGetProperty("type", out ct) ? Messages.FindType(ct.GetString(), typeof(Object)) : t;
				if (want == typeof(GameObject) || want == typeof(Object) || want == typeof(object)) return tr.gameObject;
				return tr.gameObject.GetComponent(want);
			}
			if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (t == typeof(bool)) return e.GetBoolean();
			if (t == typeof(LayerMask)) return (LayerMask)e.GetInt32();
			if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(e.ValueKind == JsonValueKind.String ? (object)e.GetString() : e.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
			if (e.ValueKind == JsonValueKind.Array) {
				if (t == typeof(Vector2)) { float[] n = Nums(e); return new Vector2(n[0], n[1]); }
				if (t == typeof(Vector3)) { float[] n = Nums(e); return new Vector3(n[0], n[1], n[2]); }
				if (t == typeof(Vector4)) { float[] n = Nums(e); return new Vector4(n[0], n[1], n[2], n[3]); }
				if (t == typeof(Quaternion)) { float[] n = Nums(e); return new Quaternion(n[0], n[1], n[2], n[3]); }
				if (t == typeof(Color)) { float[] n = Nums(e); return new Color(n[0], n[1], n[2], n[3]); }
				if (t == typeof(Rect)) { float[] n = Nums(e); return new Rect(n[0], n[1], n[2], n[3]); }
				Type et = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : typeof(object);
				IList l = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
				foreach (JsonElement x in e.EnumerateArray()) l.Add(Value(x, et, root));
				if (!t.IsArray) return l;
				Array a = Array.CreateInstance(et, l.Count);
				l.CopyTo(a, 0);
				return a;
			}
			if (typeof(Object).IsAssignableFrom(t) && e.ValueKind == JsonValueKind.String) return Resources.Load(e.GetString(), t);
			if (e.ValueKind == JsonValueKind.Object) {
				object o = Activator.CreateInstance(t, true);
				SetFields(o, e, root);
				return o;
			}
			return JsonSerializer.Deserialize(e.GetRawText(), t);
		}

		// Instantiate: copies the tree and its serialized fields; references into the tree point into the copy.
		public static Object Clone(Object src, Transform parent, Vector3? pos, Quaternion? rot) {
			if (!Object.Alive(src)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sg = src as GameObject ?? (src is Component ? ((Component)src).gameObject : null);
			Dictionary<object, object> map = new Dictionary<object, object>();
			if (sg == null) {
				Object c = src.Copy();
				Copy(src, c, map);
				c.name = src.name + "(Clone)";
				if (c is ScriptableObject) { Messages.Send(c, "Awake"); Messages.Send(c, "OnEnable"); }
				return c;
			}
			List<Component[]> pairs = new List<Component[]>();
			GameObject root;
			GameObject.makingTemplate = true;
			try { root = Tree(sg, null, map, pairs); } finally { GameObject.makingTemplate = false; }
			foreach (Component[] p in pairs) Copy(p[0], p[1], map);
			root.name = sg.name + "(Clone)";
			Transform rt = root.transform;
			if (parent != null) { rt.parentT = parent; parent.children.Add(rt); }
			if (pos.HasValue) rt.position = pos.Value;
			if (rot.HasValue) rt.rotation = rot.Value;
			if (parent == null || parent.gameObject.inScene) { root.EnterScene(); root.Refresh(); }
			return (Object)map[src];
		}
		static GameObject Tree(GameObject s, Transform parent, Dictionary<object, object> map, List<Component[]> pairs) {
			GameObject g = new GameObject(s.name);
			map[s] = g;
			g.layer = s.layer; g.tag = s.tag; g.isStatic = s.isStatic;
			if (!s.activeSelf) g.SetActive(false);
			if (s.transform.GetType() != typeof(Transform)) g.ReplaceTransform((Transform)Activator.CreateInstance(s.transform.GetType(), true));
			g.transform.CopyFrom(s.transform);
			g.transform.parentT = parent;
			if (parent != null) parent.children.Add(g.transform);
			map[s.transform] = g.transform;
			foreach (Component c in s.components) {
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.AddLoaded(n);
				map[c] = n;
				pairs.Add(new[] { c, n });
				if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
			}
			foreach (Transform ch in s.transform.children) Tree(ch.gameObject, g.transform, map, pairs);
			return g;
		}
		static bool Engine(Type t) { return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform); }
		static void Copy(object s, object d, Dictionary<object, object> map) { Copy(s, d, map, 0); }
		static void Copy(object s, object d, Dictionary<object, object> map, int depth) {
			for (Type t = s.GetType(); t != null && !Engine(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Inst))
					if (Serialized(f)) f.SetValue(d, Dup(f.GetValue(s), map, depth));
		}
		static bool Serialized(FieldInfo f) {
			if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) return false;
			return Storable(f.FieldType);
		}
		static bool Storable(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Storable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Storable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.Assembly == typeof(object).Assembly) return false;
			return t.Namespace == "UnityEngine" ? t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false) : t.IsDefined(typeof(SerializableAttribute), false);
		}
		static object Dup(object v, Dictionary<object, object> map, int depth) {
			if (v == null) return null;
			Type t = v.GetType();
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
			if (depth > 8) return null;
			if (v is Array) {
				Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(Dup(a.GetValue(i), map, depth + 1), i);
				return b;
			}
			if (v is IList) {
				IList b = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) b.Add(Dup(x, map, depth + 1));
				return b;
			}
			if (t.Namespace == "UnityEngine" && t.IsValueType) return v;
			object n = t.IsValueType ? Activator.CreateInstance(t) : Activator.CreateInstance(t, true);
			Copy(v, n, map, depth + 1);
			return n;
		}
	}
}
