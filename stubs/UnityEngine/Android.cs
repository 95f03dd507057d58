// Stand-in for the Unity engine: AndroidJavaClass/AndroidJavaObject that reach C# stand-ins registered under the Java class name.
using System;
using System.Collections.Generic;
using System.Reflection;
namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		static readonly Dictionary<string, object> handlers = new Dictionary<string, object>();
		public static void Register(string javaClassName, object handler) { lock (handlers) handlers[javaClassName] = handler; }
		public static void Unregister(string javaClassName) { lock (handlers) handlers.Remove(javaClassName); }
		protected readonly string className;
		protected object target;
		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			object h;
			lock (handlers) handlers.TryGetValue(className, out h);
			// Unity throws AndroidJavaException when the Java class cannot be found; this stub
			// only logs it, and later calls then give null or default.
			if (h == null) Debug.Log("AndroidJavaObject: no stand-in for " + className);
			// A registered Type is created with the constructor arguments; an instance is used as it is.
			target = h is Type && !(this is AndroidJavaClass) ? Activator.CreateInstance((Type)h, args) : h;
		}
		internal AndroidJavaObject(string className, object target, bool wrap) { this.className = className; this.target = target; }
		public string GetClassName() { return className; }
		public object GetHandler() { return target; }

		object Invoke(string method, object[] args, Type ret, bool isStatic) {
			if (target == null) { Debug.Log("AndroidJavaObject: " + className + "." + method + " not available"); return null; }
			Type t = target as Type ?? target.GetType();
			BindingFlags f = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | (target is Type ? 0 : BindingFlags.Instance);
			args = args ?? new object[0];
			foreach (MethodInfo m in t.GetMethods(f))
				if (m.Name == method && m.GetParameters().Length == args.Length) return Result(m.Invoke(m.IsStatic ? null : target, args), ret);
			Debug.Log("AndroidJavaObject: " + className + " has no method " + method);
			return null;
		}
		object Field(string name, Type ret) {
			if (target == null) return null;
			Type t = target as Type ?? target.GetType();
			BindingFlags f = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
			object inst = target is Type ? null : target;
			FieldInfo fi = t.GetField(name, f);
			if (fi != null) return Result(fi.GetValue(fi.IsStatic ? null : inst), ret);
			PropertyInfo pi = t.GetProperty(name, f);
			return pi == null ? null : Result(pi.GetValue(inst), ret);
		}
		static object Result(object v, Type ret) {
			if (ret == null || v == null) return v;
			if (ret == typeof(AndroidJavaObject) && !(v is AndroidJavaObject)) return new AndroidJavaObject(v.GetType().FullName, v, true);
			return ret.IsInstanceOfType(v) ? v : Convert.ChangeType(v, ret);
		}
		static T As<T>(object v) { return v == null ? default(T) : (T)v; }
		public void Call(string method, params object[] args) { Invoke(method, args, null, false); }
		public T Call<T>(string method, params object[] args) { return As<T>(Invoke(method, args, typeof(T), false)); }
		public void CallStatic(string method, params object[] args) { Invoke(method, args, null, true); }
		public T CallStatic<T>(string method, params object[] args) { return As<T>(Invoke(method, args, typeof(T), true)); }
		public T Get<T>(string field) { return As<T>(Field(field, typeof(T))); }
		public T GetStatic<T>(string field) { return As<T>(Field(field, typeof(T))); }
		public void Set<T>(string field, T v) { SetField(field, v); }
		public void SetStatic<T>(string field, T v) { SetField(field, v); }
		void SetField(string name, object v) {
			if (target == null) return;
			Type t = target as Type ?? target.GetType();
			FieldInfo fi = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
			if (fi != null) fi.SetValue(fi.IsStatic ? null : target, v);
		}
		/// <summary>
		/// Releases nothing; in Unity it frees the Java object's global reference.
		/// </summary>
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}
