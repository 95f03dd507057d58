// Stand-in for the Unity engine: Animation, AnimationState, AnimationClip and Animator that keep play state and time; a playing clip's events call their functions.
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine {
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend, Additive }
	public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers, BasedOnClipBounds, BasedOnUserBounds }

	// A function a clip calls on its object (SendMessage) when its play reaches time.
	public class AnimationEvent {
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object {
		public float length, frameRate = 30;
		public WrapMode wrapMode;
		public bool legacy = true;
		public AnimationEvent[] events = new AnimationEvent[0];
		/// <summary>
		/// The curve is dropped here, while Unity binds it to the clip so that playing animates the
		/// named property. A clip in this stub moves nothing.
		/// </summary>
		public void SetCurve(string path, Type t, string prop, AnimationCurve c) { }
	}
	public struct Keyframe { public float time, value, inTangent, outTangent; public Keyframe(float t, float v) { time = t; value = v; inTangent = outTangent = 0; } }
	[Serializable] public class AnimationCurve {
		public Keyframe[] keys;
		public WrapMode preWrapMode, postWrapMode;
		public AnimationCurve(params Keyframe[] k) { keys = k ?? new Keyframe[0]; }
		public int length { get { return keys.Length; } }
		public Keyframe this[int i] { get { return keys[i]; } }
		public void AddKey(float t, float v) { List<Keyframe> l = new List<Keyframe>(keys) { new Keyframe(t, v) }; l.Sort((a, b) => a.time.CompareTo(b.time)); keys = l.ToArray(); }
		/// <summary>
		/// This interpolates in a straight line between neighbouring keys and holds the end values
		/// outside them. It ignores the tangents and the pre- and post-wrap modes that Unity's
		/// curve uses. For example, keys at 0→0 and 2→10 give 5 at time 1.
		/// </summary>
		public float Evaluate(float t) {
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time) { Keyframe a = keys[i - 1], b = keys[i]; return Mathf.Lerp(a.value, b.value, b.time == a.time ? 1 : (t - a.time) / (b.time - a.time)); }
			return keys[keys.Length - 1].value;
		}
		public static AnimationCurve Linear(float t0, float v0, float t1, float v1) { return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1)); }
		/// <summary>
		/// This gives a straight line, where Unity gives an S-shaped curve with flat tangents at
		/// both ends.
		/// </summary>
		public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) { return Linear(t0, v0, t1, v1); }
	}

	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public float speed = 1, time, weight;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public float length { get { return clip == null ? 0 : clip.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : (enabled ? 0 : 1); } set { time = value * length; } }
		public float normalizedSpeed { get { return length > 0 ? speed / length : speed; } set { speed = value * length; } }
	}

	public class Animation : Behaviour, IEnumerable {
		public AnimationClip clip;
		public bool playAutomatically = true, animatePhysics;
		public WrapMode wrapMode;
		public AnimationCullingType cullingType;
		[SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
		readonly List<AnimationState> states = new List<AnimationState>();
		readonly List<string> queue = new List<string>();

		void Awake() {
			foreach (AnimationClip c in clips.ToArray()) if (c != null) Add(c, c.name);
			if (clip != null) { Add(clip, clip.name); if (playAutomatically) Play(); }
		}
		AnimationState Find(string n) { return states.Find(s => s.name == n); }
		// A state asked for by name that has no clip gets a blank clip, as art that has no file does.
		public AnimationState this[string n] { get { return Find(n) ?? Add(new AnimationClip { name = n }, n); } }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(states).GetEnumerator(); }
		public int GetClipCount() { return states.Count; }
		public AnimationClip GetClip(string n) { AnimationState s = Find(n); return s == null ? null : s.clip; }
		AnimationState Add(AnimationClip c, string n) {
			AnimationState s = Find(n);
			if (s == null) { s = new AnimationState { name = n }; states.Add(s); if (!clips.Contains(c)) clips.Add(c); }
			s.clip = c;
			return s;
		}
		public void AddClip(AnimationClip c, string n) { Add(c, n); }
		public void AddClip(AnimationClip c, string n, int first, int last, bool addLoopFrame = false) { Add(c, n); }
		public void RemoveClip(string n) { states.RemoveAll(s => s.name == n); }
		public void RemoveClip(AnimationClip c) { states.RemoveAll(s => s.clip == c); }
		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public bool IsPlaying(string n) { AnimationState s = Find(n); return s != null && s.enabled; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode m) { return clip != null && Play(clip.name, m); }
		public bool Play(string n) { return Play(n, PlayMode.StopSameLayer); }
		public bool Play(string n, PlayMode m) {
			AnimationState s = this[n];
			foreach (AnimationState o in states) if (o != s && (m == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0; }
			s.enabled = true; s.time = 0; s.weight = 1;
			queue.Clear();
			return true;
		}
		/// <summary>
		/// Each CrossFade switches at once with no fade, so the fade length is ignored, whereas
		/// Unity blends the weights over it.
		/// </summary>
		public void CrossFade(string n) { Play(n); }
		public void CrossFade(string n, float fade) { Play(n); }
		public void CrossFade(string n, float fade, PlayMode m) { Play(n, m); }
		public void Blend(string n, float w = 1, float fade = 0.3f) { AnimationState s = this[n]; s.enabled = true; s.weight = w; }
		public AnimationState PlayQueued(string n) { return PlayQueued(n, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
		public AnimationState PlayQueued(string n, QueueMode q, PlayMode m = PlayMode.StopSameLayer) {
			if (q == QueueMode.PlayNow || !isPlaying) Play(n, m); else queue.Add(n);
			return this[n];
		}
		public AnimationState CrossFadeQueued(string n, float fade = 0.3f, QueueMode q = QueueMode.CompleteOthers, PlayMode m = PlayMode.StopSameLayer) { return PlayQueued(n, q, m); }
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } queue.Clear(); }
		public void Stop(string n) { AnimationState s = Find(n); if (s != null) { s.enabled = false; s.time = 0; } }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0; }
		public void Rewind(string n) { AnimationState s = Find(n); if (s != null) s.time = 0; }
		/// <summary>
		/// This does nothing here, while Unity applies the current state of every playing clip to
		/// the object at once.
		/// </summary>
		public void Sample() { }
		// Advances the playing states; a clip that does not loop stops at its end and the queue moves on.
		internal override void Tick(float dt) {
			foreach (AnimationState s in states.ToArray()) {
				if (!s.enabled) continue;
				float from = s.time;
				s.time += dt * s.speed;
				if (s.clip != null)
					foreach (AnimationEvent e in s.clip.events)
						if (e.time >= from && (e.time < s.time || e.time <= s.length && s.time >= s.length)) gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode != WrapMode.Default ? wrapMode : s.clip != null ? s.clip.wrapMode : WrapMode.Default;
				if ((w == WrapMode.Default || w == WrapMode.Once) && s.time >= s.length) { s.enabled = false; s.time = 0; }
			}
			if (queue.Count > 0 && !isPlaying) { string n = queue[0]; queue.RemoveAt(0); AnimationState s = this[n]; s.enabled = true; s.time = 0; }
		}
	}

	public class Animator : Behaviour {
		public float speed = 1;
		public bool applyRootMotion;
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		string state = "";
		float stateTime;
		public static int StringToHash(string n) { unchecked { int h = 17; foreach (char c in n) h = h * 31 + c; return h; } }
		public void Play(string n, int layer = -1, float normalizedTime = 0) { state = n; stateTime = normalizedTime; }
		public void CrossFade(string n, float d, int layer = -1, float t = 0) { Play(n, layer, t); }
		public void SetBool(string n, bool v) { values[n] = v; }
		public bool GetBool(string n) { object v; return values.TryGetValue(n, out v) && (bool)v; }
		public void SetInteger(string n, int v) { values[n] = v; }
		public int GetInteger(string n) { object v; return values.TryGetValue(n, out v) ? (int)v : 0; }
		public void SetFloat(string n, float v) { values[n] = v; }
		public float GetFloat(string n) { object v; return values.TryGetValue(n, out v) ? (float)v : 0; }
		/// <summary>
		/// Unity clears a trigger when a transition uses it, but this stub keeps it true until
		/// ResetTrigger.
		/// </summary>
		public void SetTrigger(string n) { values[n] = true; }
		public void ResetTrigger(string n) { values.Remove(n); }
		public void Update(float dt) { stateTime += dt * speed; }
	}
}
