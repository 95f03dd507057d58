// Stand-in for the Unity engine: Transform (the parent/child tree and positions) and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine {
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable {
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// This is a plain field that nothing here sets when position, rotation, scale or parent
		/// change. Unity sets it to true on each such change.
		/// </summary>
		public bool hasChanged;

		internal virtual void CopyFrom(Transform o) {
			localPosition = o.localPosition; localRotation = o.localRotation; localScale = o.localScale;
		}
		internal List<Transform> Children() { return new List<Transform>(children); }
		public IEnumerator GetEnumerator() { return Children().GetEnumerator(); }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays) {
			if (p == parentT) return;
			for (Transform a = p; a != null; a = a.parentT) if (a == this) return;
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) {
				p.children.Add(this);
				if (p.gameObject.inScene) gameObject.EnterScene();
			}
			if (worldPositionStays) {
				position = wp; rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			gameObject.Refresh();
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }
		public void DetachChildren() { foreach (Transform c in Children()) c.parent = null; }
		/// <summary>
		/// Any object without a parent reports 0 here, and SetSiblingIndex leaves it in place. In
		/// Unity both act on the order of the scene's root objects.
		/// </summary>
		public int GetSiblingIndex() { return parentT == null ? 0 : parentT.children.IndexOf(this); }
		public void SetSiblingIndex(int i) { if (parentT == null) return; List<Transform> l = parentT.children; l.Remove(this); l.Insert(Mathf.Clamp(i, 0, l.Count), this); }
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				if (part.Length == 0) continue;
				Transform n = null;
				if (part == "..") n = t.parentT;
				else foreach (Transform c in t.children) if (c.name == part) { n = c; break; }
				if (n == null) return null;
				t = n;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		/// <summary>
		/// This is the product of local scales up the chain, with parent rotation ignored. Unity's
		/// lossyScale accounts for rotated parents.
		/// </summary>
		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		/// <summary>
		/// There is no setter here, unlike Unity's right and up.
		/// </summary>
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
		public Vector3 TransformVector(Vector3 d) { return rotation * Vector3.Scale(lossyScale, d); }
		public void Translate(Vector3 d) { Translate(d, Space.Self); }
		public void Translate(Vector3 d, Space s) { position += s == Space.Self ? TransformDirection(d) : d; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space s) { Translate(new Vector3(x, y, z), s); }
		public void Translate(Vector3 d, Transform rel) { position += rel == null ? d : rel.TransformDirection(d); }
		public void Rotate(Vector3 e) { Rotate(e, Space.Self); }
		public void Rotate(Vector3 e, Space s) {
			Quaternion q = Quaternion.Euler(e);
			if (s == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(float x, float y, float z, Space s) { Rotate(new Vector3(x, y, z), s); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space s) {
			if (s == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis); else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform t) { if (t != null) LookAt(t.position, Vector3.up); }
		public void LookAt(Transform t, Vector3 up) { if (t != null) LookAt(t.position, up); }
		public void LookAt(Vector3 p) { LookAt(p, Vector3.up); }
		public void LookAt(Vector3 p, Vector3 up) { Vector3 d = p - position; if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, up); }
	}

	public class RectTransform : Transform {
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100, 100), offsetMin, offsetMax;
		/// <summary>
		/// This is simply localPosition's x and y, while Unity measures it from the anchors'
		/// reference point. The rect below uses only sizeDelta and pivot, where Unity also adds the
		/// parent's size between stretched anchors.
		/// </summary>
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
		internal override void CopyFrom(Transform o) {
			base.CopyFrom(o);
			RectTransform r = o as RectTransform;
			if (r != null) { anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta; }
		}
		public void GetWorldCorners(Vector3[] c) {
			Rect r = rect;
			c[0] = TransformPoint(new Vector3(r.xMin, r.yMin)); c[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
			c[2] = TransformPoint(new Vector3(r.xMax, r.yMax)); c[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
		}
	}

	public static class RectTransformUtility {
		// Screen point and world units are taken as the same (no camera projection).
		public static bool RectangleContainsScreenPoint(RectTransform rt, Vector2 sp, Camera cam) {
			if (rt == null) return false;
			Vector3 l = rt.InverseTransformPoint(new Vector3(sp.x, sp.y, rt.position.z));
			return rt.rect.Contains(new Vector2(l.x, l.y));
		}
		public static bool RectangleContainsScreenPoint(RectTransform rt, Vector2 sp) { return RectangleContainsScreenPoint(rt, sp, null); }
	}
}
