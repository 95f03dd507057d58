// Stand-in for the Unity engine: the frame loop the host drives (cameras' image effects included), Time, coroutines, Invoke and delayed Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine {
	/// <summary>
	/// Imitates Unity's player loop, driven by the host rather than a clock. Each RunFrame call
	/// advances Time by the step it is given and runs the fixed steps first. It then runs Start,
	/// Update, Invoke, coroutines, LateUpdate, image effects and delayed destroys, and finally
	/// loads any level queued during the frame.
	/// </summary>
	public static class Time {
		public static float time, deltaTime, unscaledTime, unscaledDeltaTime, realtimeSinceStartup, fixedTime, timeSinceLevelLoad;
		public static float timeScale = 1, fixedDeltaTime = 0.02f, maximumDeltaTime = 1f / 3;
		/// <summary>
		/// Returns the unsmoothed deltaTime in this stub, unlike Unity, which smooths it over
		/// recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static int frameCount;
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForFixedUpdate : YieldInstruction { }
	public class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string method;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal bool done;
	}

	public static class PlayerLoop {
		enum Phase { Update, Fixed, End }
		class Call { public MonoBehaviour owner; public string method; public float at, rate; }
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Call> invokes = new List<Call>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static float fixedAcc;

		public static void RunFrame() { RunFrame(1f / 30); }
		internal static bool inFrame;
		internal static string pendingLevel;
		public static void RunFrame(float dt) {
			inFrame = true;
			try { Frame(dt); } finally { inFrame = false; }
			string level = pendingLevel;
			pendingLevel = null;
			if (level != null) Application.DoLoadLevel(level);
		}
		static void Frame(float dt) {
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.unscaledTime += dt;
			// Advances by the frame's given step here, unlike Unity, where it reads the real
			// clock.
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = Math.Min(dt, Time.maximumDeltaTime) * Time.timeScale;
			fixedAcc += Time.deltaTime;
			while (fixedAcc >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0) {
				fixedAcc -= Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				float d = Time.deltaTime; Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Triggers.Step();
				Resume(Phase.Fixed);
				Time.deltaTime = d;
			}
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Starts();
			foreach (GameObject g in GameObject.SceneObjects())
				if (!g.destroyed && g.activeInHierarchy) foreach (Component c in g.components.ToArray()) if (!(c is Behaviour) || ((Behaviour)c).enabled) c.Tick(Time.deltaTime);
			Each("Update");
			RunInvokes();
			Resume(Phase.Update);
			Starts();
			Each("LateUpdate");
			Render();
			Resume(Phase.End);
			Sweep();
			Input.keysDown.Clear(); Input.keysUp.Clear();
		}
		public static void SendApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }
		public static void SendApplicationFocus(bool focus) { Broadcast("OnApplicationFocus", focus); }
		public static void SendApplicationQuit() { Broadcast("OnApplicationQuit", null); }
		static void Broadcast(string m, object arg) {
			foreach (GameObject g in GameObject.SceneObjects())
				if (g.activeInHierarchy) foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour && !c.destroyed && Messages.Has(c, m)) Messages.Call(c, m, arg, arg != null);
		}

		// Destroys every scene object (all, or all but those kept by DontDestroyOnLoad), stops coroutines and invokes.
		public static void Reset() { Reset(false); }
		public static void Reset(bool keepDontDestroyOnLoad) {
			foreach (GameObject g in GameObject.SceneObjects())
				if (!g.destroyed && g.transform.parent == null && !(keepDontDestroyOnLoad && g.keep)) g.DestroyNow();
			routines.RemoveAll(c => !Object.Alive(c.owner));
			invokes.RemoveAll(c => !Object.Alive(c.owner));
			doomed.RemoveAll(p => !Object.Alive(p.Key));
			Time.timeSinceLevelLoad = 0;
			if (keepDontDestroyOnLoad) return;
			routines.Clear(); invokes.Clear(); doomed.Clear(); Resources.UnloadUnusedAssets();
			Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = Time.fixedTime = fixedAcc = 0;
			Time.frameCount = 0; Time.timeScale = 1;
			Application.isQuitRequested = false; Application.openedUrls.Clear(); PlayerPrefs.Reload();
		}

		static IEnumerable<MonoBehaviour> Live() {
			foreach (GameObject g in GameObject.SceneObjects())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components.ToArray()) {
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && !b.destroyed && b.awoken && b.enabled && b.go != null && b.go.activeInHierarchy) yield return b;
					}
		}
		static void Starts() {
			foreach (MonoBehaviour b in Live()) if (!b.started) { b.started = true; Messages.Send(b, "Start"); }
		}
		// Each enabled camera renders: the enabled behaviours on its object get OnRenderImage with blank screen-sized images.
		static void Render() {
			Type[] sig = { typeof(RenderTexture), typeof(RenderTexture) };
			foreach (MonoBehaviour b in Live()) {
				Camera cam = b.GetComponent<Camera>();
				System.Reflection.MethodInfo m = b.GetType().GetMethod("OnRenderImage", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, sig, null);
				if (cam == null || !cam.enabled || m == null) continue;
				try { m.Invoke(b, new object[] { new RenderTexture(Screen.width, Screen.height, 24), new RenderTexture(Screen.width, Screen.height, 24) }); }
				catch (System.Reflection.TargetInvocationException x) { Debug.LogException(x.InnerException ?? x); }
			}
		}
		static void Each(string m) {
			foreach (MonoBehaviour b in Live()) if (b.started && Messages.Has(b, m)) Messages.Call(b, m, null, false);
		}

		internal static void ScheduleDestroy(Object o, float t) {
			if (t <= 0 && !(o is GameObject || o is Component)) o.DestroyNow();
			else doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}
		static void Sweep() {
			foreach (KeyValuePair<Object, float> p in doomed.ToArray())
				if (p.Value <= Time.time) { doomed.Remove(p); if (Object.Alive(p.Key)) p.Key.DestroyNow(); }
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator e, string method) {
			if (e == null) return null;
			Coroutine c = new Coroutine { owner = owner, method = method, root = e };
			c.stack.Push(e);
			if (!Object.Alive(owner) || !owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + (Object.Alive(owner) ? owner.name : "") + "' is inactive!");
				c.done = true;
				return c;
			}
			routines.Add(c);
			Step(c);
			return c;
		}
		internal static void Stop(MonoBehaviour owner, string method, IEnumerator e) {
			foreach (Coroutine c in routines) if (c.owner == (object)owner && (method != null ? c.method == method : c.root == e)) c.done = true;
		}
		internal static void StopAll(Component owner) {
			foreach (Coroutine c in routines) if (c.owner == (object)owner) c.done = true;
		}
		static bool Ready(Coroutine c, Phase ph) {
			object w = c.wait;
			if (w is WaitForEndOfFrame) return ph == Phase.End;
			if (w is WaitForFixedUpdate) return ph == Phase.Fixed;
			if (ph != Phase.Update) return false;
			if (w is WaitForSeconds) return Time.time >= c.until;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is WWW) return ((WWW)w).isDone;
			return true;
		}
		static void Resume(Phase ph) {
			foreach (Coroutine c in routines.ToArray()) {
				if (c.done || !Object.Alive(c.owner)) { c.done = true; continue; }
				if (Ready(c, ph)) Step(c);
			}
			routines.RemoveAll(c => c.done);
		}
		// Runs the coroutine until its next wait; nested enumerators run in place.
		static void Step(Coroutine c) {
			while (!c.done) {
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x) { Debug.LogException(x); more = false; c.stack.Clear(); }
				if (!Object.Alive(c.owner)) { c.done = true; return; }
				if (!more) {
					if (c.stack.Count > 0) c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				object w = e.Current;
				if (w is IEnumerator) { c.stack.Push((IEnumerator)w); continue; }
				c.wait = w;
				if (w is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)w).seconds;
				return;
			}
		}

		internal static void AddInvoke(MonoBehaviour b, string m, float t, float rate) { invokes.Add(new Call { owner = b, method = m, at = Time.time + t, rate = rate }); }
		internal static void CancelInvoke(MonoBehaviour b, string m) { invokes.RemoveAll(c => c.owner == (object)b && (m == null || c.method == m)); }
		internal static bool IsInvoking(MonoBehaviour b, string m) { return invokes.Exists(c => c.owner == (object)b && (m == null || c.method == m)); }
		static void RunInvokes() {
			foreach (Call c in invokes.ToArray()) {
				if (!Object.Alive(c.owner)) { invokes.Remove(c); continue; }
				if (c.at > Time.time || !invokes.Contains(c)) continue;
				if (c.rate < 0) invokes.Remove(c); else c.at += Math.Max(c.rate, 0.0001f);
				if (c.owner.gameObject.activeInHierarchy) Messages.Send(c.owner, c.method);
			}
		}
	}
}
