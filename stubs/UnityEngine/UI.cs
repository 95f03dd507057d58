// Stand-in for the Unity engine: UnityEngine.UI graphics and scroll rect, UnityEvents, UIVertex and script attributes.
using System;
using System.Collections.Generic;
namespace UnityEngine {
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class NonReorderableAttribute : Attribute { }
	public class PropertyAttribute : Attribute { }
	public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	public class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float h) { } }
	public class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	public class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
	public class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type t) { m_Type0 = t; }
		public RequireComponent(Type t, Type t1) : this(t) { m_Type1 = t1; }
		public RequireComponent(Type t, Type t1, Type t2) : this(t, t1) { m_Type2 = t2; }
	}
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } public AddComponentMenu(string menu, int order) { } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string name) { } }
	[AttributeUsage(AttributeTargets.Method)] public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }

	public struct UIVertex {
		public Vector3 position, normal;
		public Color32 color;
		public Vector2 uv0, uv1;
		public Vector4 tangent;
		public static UIVertex simpleVert { get { return new UIVertex { color = new Color32(255, 255, 255, 255), normal = Vector3.back, tangent = new Vector4(1, 0, 0, -1) }; } }
	}
	public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }
}
namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 a);
	public delegate void UnityAction<T0, T1>(T0 a, T1 b);
	public abstract class UnityEventBase { public abstract void RemoveAllListeners(); }
	public class UnityEvent : UnityEventBase {
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction a) { calls.Add(a); }
		public void RemoveListener(UnityAction a) { calls.Remove(a); }
		public override void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}
	public class UnityEvent<T0> : UnityEventBase {
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> a) { calls.Add(a); }
		public void RemoveListener(UnityAction<T0> a) { calls.Remove(a); }
		public override void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 v) { foreach (UnityAction<T0> a in calls.ToArray()) a(v); }
	}
}
namespace UnityEngine.UI {
	using UnityEngine.Events;
	public abstract class UIBehaviour : MonoBehaviour {
		public bool IsActive() { return isActiveAndEnabled; }
	}
	// Holds its colour and rebuilds its vertex list when marked dirty (at the end of the next Update pass).
	public abstract class Graphic : UIBehaviour {
		[SerializeField] Color m_Color = Color.white;
		public Material material;
		public bool raycastTarget = true;
		public readonly List<UIVertex> vertices = new List<UIVertex>();
		bool dirty = true;
		public virtual Color color { get { return m_Color; } set { if (m_Color != value) { m_Color = value; SetVerticesDirty(); } } }
		public RectTransform rectTransform { get { return transform as RectTransform ?? (RectTransform)gameObject.AddComponent(typeof(RectTransform)); } }
		public virtual void SetAllDirty() { SetVerticesDirty(); }
		public virtual void SetVerticesDirty() { dirty = true; }
		public virtual void SetMaterialDirty() { }
		public virtual void Rebuild() { if (!dirty) return; dirty = false; vertices.Clear(); OnFillVBO(vertices); }
		protected virtual void OnFillVBO(List<UIVertex> vbo) {
			Rect r = rectTransform.rect;
			vbo.Clear();
			foreach (Vector2 p in new[] { new Vector2(r.xMin, r.yMin), new Vector2(r.xMin, r.yMax), new Vector2(r.xMax, r.yMax), new Vector2(r.xMax, r.yMin) }) {
				UIVertex v = UIVertex.simpleVert; v.position = p; v.color = color; vbo.Add(v);
			}
		}
		protected virtual void LateUpdate() { Rebuild(); }
	}
	public abstract class MaskableGraphic : Graphic { public bool maskable = true; }
	public class Image : MaskableGraphic { public Sprite sprite; public float fillAmount = 1; }
	public class RawImage : MaskableGraphic { public Texture texture; public Rect uvRect = new Rect(0, 0, 1, 1); }
	public class Text : MaskableGraphic { public string text = ""; public int fontSize = 14; }

	public class ScrollRect : UIBehaviour {
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
		public enum MovementType { Unrestricted, Elastic, Clamped }
		public RectTransform content, viewport;
		public bool horizontal = true, vertical = true, inertia = true;
		public MovementType movementType = MovementType.Elastic;
		public float elasticity = 0.1f, decelerationRate = 0.135f, scrollSensitivity = 1;
		public Vector2 velocity;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		Vector2 pos;
		public Vector2 normalizedPosition { get { return pos; } set { if (pos != value) { pos = value; onValueChanged.Invoke(value); } } }
		public float horizontalNormalizedPosition { get { return pos.x; } set { normalizedPosition = new Vector2(value, pos.y); } }
		public float verticalNormalizedPosition { get { return pos.y; } set { normalizedPosition = new Vector2(pos.x, value); } }
		public void StopMovement() { velocity = Vector2.zero; }
	}
}
