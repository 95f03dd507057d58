// Stand-in for NGUI: widgets and panels hold their values (text, sprite, colour, alpha, depth, size); nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	float mAlpha = 1f;
	public virtual float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UIWidget : UIRect
{
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public AspectRatioSource keepAspectRatio;
	public override float alpha { get { return color.a; } set { color.a = Mathf.Clamp01(value); } }
	/// <summary>
	/// Does nothing here; in NGUI it resizes the widget to fit its texture or font.
	/// </summary>
	public virtual void MakePixelPerfect() { }
	public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}

public class UIPanel : UIRect
{
	static List<UIPanel> list = new List<UIPanel>();
	public int depth;
	public UIDrawCall.Clipping clipping;
	/// <summary>Clip centre (x, y) and size (z, w), before clipOffset.</summary>
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;

	public Vector4 finalClipRegion { get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); } }
	public float width { get { return GetViewSize().x; } }
	public float height { get { return GetViewSize().y; } }

	/// <summary>One above the highest depth of the enabled panels.</summary>
	public static int nextUnusedDepth
	{
		get
		{
			int d = 0;
			foreach (UIPanel p in list) if (p.depth + 1 > d) d = p.depth + 1;
			return d;
		}
	}

	public Vector2 GetViewSize()
	{
		if (clipping != UIDrawCall.Clipping.None) return new Vector2(baseClipRegion.z, baseClipRegion.w);
		return new Vector2(Screen.width, Screen.height);
	}

	/// <summary>
	/// Empty here; NGUI rebuilds the panel's draw calls.
	/// </summary>
	public void Refresh() { }
	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }
}
