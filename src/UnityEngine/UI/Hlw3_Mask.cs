/*
 * Draws a full-rect overlay with a rectangular hole that follows arrow. Each Update copies arrow's
 * anchored position and size into center and size, and marks the graphic dirty when either
 * changes. OnFillVBO emits four quads around the hole. IsRaycastLocationValid rejects points
 * inside arrow, so clicks pass through the hole while the rest of the overlay catches them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Hlw3_Mask : MaskableGraphic , ICanvasRaycastFilter
	{
		public RectTransform arrow;
		public Vector2 center = Vector2.zero;
		public Vector2 size = new Vector2(100,100);

		public void DoUpdate()
		{
			if(arrow && (center != arrow.anchoredPosition || size != arrow.sizeDelta))
			{
				center = arrow.anchoredPosition;
				size = arrow.sizeDelta;
			    SetAllDirty();
			}
		}

		public bool IsRaycastLocationValid(Vector2 sp,Camera eventCamera)
		{
			return !RectTransformUtility.RectangleContainsScreenPoint(arrow,sp,eventCamera);
		}

		protected override void OnFillVBO(List<UIVertex> vbo)
		{
			Vector2 myPivot = rectTransform.pivot;
			// v0 holds the rect's left, bottom, right and top edges relative to its pivot. A
			// 200x100 rect with a 0.5 pivot gives (-100, -50, 100, 50).
			Vector4 v0 = new Vector4(- myPivot.x * rectTransform.rect.width, -  rectTransform.pivot.y * rectTransform.rect.height,
				(1 - rectTransform.pivot.x) * rectTransform.rect.width , (1 -  rectTransform.pivot.y) * rectTransform.rect.height);
			
			// r is the hole as left, bottom, right and top around center. A center of (0,0) with
			// size 100x100 gives (-50, -50, 50, 50).
			var r = new Vector4(center.x - size.x / 2,center.y - size.y / 2,center.x + size.x * 0.5f,center.y + size.y * 0.5f);
			vbo.Clear();

			// First quad: the full-height strip left of the hole.
			UIVertex vert = UIVertex.simpleVert;
			vert.position = new Vector2(v0.x,v0.y);
			vert.color = color;
			vbo.Add(vert);
			vert.position = new Vector2(v0.x,v0.w);
			vert.color = color;
			vbo.Add(vert);
			vert.position = new Vector2(r.x,v0.w);
			vert.color = color;
			vbo.Add(vert);
			vert.position = new Vector2(r.x,v0.y);
			vert.color = color;
			vbo.Add(vert);

			// Second quad: the area above the hole, between its left and right edges.
			vert.position = new Vector2(r.x,r.w);
			vert.color = color;
			vbo.Add(vert);
			vert.position = new Vector2(r.x,v0.w);
			vert.color = color;
			vbo.Add(vert);
			vert.position = new Vector2(r.z,v0.w);
			vert.color = color;
			vbo.Add(vert);
			vert.position = new Vector2(r.z,r.w);
			vert.color = color;
			vbo.Add(vert);

			// Third quad: the full-height strip right of the hole.
			vert.position = new Vector2(r.z,v0.y);
			vert.color = color;
			vbo.Add(vert);
			vert.position = new Vector2(r.z,v0.w);
			vert.color = color;
			vbo.Add(vert);
			vert.position = new Vector2(v0.z,v0.w);
			vert.color = color;
			vbo.Add(vert);
			vert.position = new Vector2(v0.z,v0.y);
			vert.color = color;
			vbo.Add(vert);

            // Fourth quad: the area below the hole, between its left and right edges.
            vert.position = new Vector2(r.x,v0.y);
			vert.color = color;
			vbo.Add(vert);
			vert.position = new Vector2(r.x,r.y);
			vert.color = color;
			vbo.Add(vert);
			vert.position = new Vector2(r.z,r.y);
			vert.color = color;
			vbo.Add(vert);
			vert.position = new Vector2(r.z,v0.y);
			vert.color = color;
			vbo.Add(vert);
		}

		void Update()
		{
			DoUpdate();
		}
  	}
}
