// Stand-in for the Unity engine: UnityEngine.UI graphics and scroll rect, UnityAction, UIVertex and script attributes.
using System;
using System.Collections.Generic;
namespace UnityEngine {
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	public class TooltipAttribute : Attribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	public class RangeAttribute : Attribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type t) { m_Type0 = t; }
		public RequireComponent(Type t, Type t1) : this(t) { m_Type1 = t1; }
		public RequireComponent(Type t, Type t1, Type t2) : this(t, t1) { m_Type2 = t2; }
	}
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } public AddComponentMenu(string menu, int order) { } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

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
}
namespace UnityEngine.UI {
	// Holds its colour and rebuilds its vertex list when marked dirty (in its LateUpdate).
	public abstract class Graphic : MonoBehaviour {
		[SerializeField] Color m_Color = Color.white;
		public readonly List<UIVertex> vertices = new List<UIVertex>();
		bool dirty = true;
		public virtual Color color { get { return m_Color; } set { if (m_Color != value) { m_Color = value; SetVerticesDirty(); } } }
		public RectTransform rectTransform { get { return transform as RectTransform ?? (RectTransform)gameObject.AddComponent(typeof(RectTransform)); } }
		public virtual void SetAllDirty() { SetVerticesDirty(); }
		public virtual void SetVerticesDirty() { dirty = true; }
		public virtual void Rebuild() { if (!dirty) return; dirty = false; vertices.Clear(); OnFillVBO(vertices); }
		protected virtual void OnFillVBO(List<UIVertex> vbo) {
			Rect r = rectTransform.rect;
			vbo.Clear();
			foreach (Vector2 p in new[] { new Vector2(r.xMin, r.yMin), new Vector2(r.xMin, r.yMax), new Vector2(r.xMax, r.yMax), new Vector2(r.xMax, r.yMin) }) {
				UIVertex v = UIVertex.simpleVert; v.position = p; v.color = color; vbo.Add(v);
			}
		}
		/// <summary>
		/// This stub rebuilds from the Graphic's own LateUpdate, unlike Unity, which rebuilds a
		/// dirty Graphic through the canvas update system.
		/// </summary>
		protected virtual void LateUpdate() { Rebuild(); }
	}
	public abstract class MaskableGraphic : Graphic { public bool maskable = true; }
	public class ScrollRect : MonoBehaviour {
		public RectTransform content, viewport;
		public bool horizontal = true, vertical = true;
		/// <summary>
		/// normalizedPosition and velocity are plain fields in this stub, so setting them moves no
		/// content, unlike Unity, where setting normalizedPosition scrolls the content.
		/// </summary>
		public Vector2 normalizedPosition, velocity;
	}
}
