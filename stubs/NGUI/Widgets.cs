// Stand-in for NGUI's widgets and panels (UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel,
// UIRoot, UIDrawCall): they keep their text, colour, alpha, size and anchors and draw nothing.
// A label's text shows in the start's `dump`.
using System;
using UnityEngine;
using UnityEngine.StandIn;

public abstract class UIRect : MonoBehaviour
{
	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint(), rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint(), topAnchor = new AnchorPoint();
	public abstract float alpha { get; set; }
	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }
}

public class UIWidget : UIRect
{
	public delegate void OnDimensionsChanged();
	/// <summary>Called when SetRect changes the size.</summary>
	public OnDimensionsChanged onChange;
	public Color color = Color.white;
	public int width = 100, height = 100;

	public override float alpha { get { return color.a; } set { color.a = value; } }

	/// <summary>Sets the size (the position is the transform's); x and y are not kept.</summary>
	public void SetRect(float x, float y, float w, float h)
	{
		int nw = Mathf.RoundToInt(w), nh = Mathf.RoundToInt(h);
		if (nw == width && nh == height) return;
		width = nw;
		height = nh;
		if (onChange != null) onChange();
	}
}

public class UILabel : UIWidget, IDescribed
{
	public string text = "";
	public Font trueTypeFont;
	public string Describe() { return text; }
}

public class UISprite : UIWidget { }

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None, SoftClip, ConstrainButDontClip }
}

public class UIPanel : UIRect
{
	float panelAlpha = 1f;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	/// <summary>Centre of the view in the panel's own space; a SpringPanel moving the panel shifts it back.</summary>
	public Vector2 clipOffset;
	Vector2 clipSize = new Vector2(Screen.width, Screen.height);

	public override float alpha { get { return panelAlpha; } set { panelAlpha = Mathf.Clamp01(value); } }
	public float width { get { return GetViewSize().x; } }
	public float height { get { return GetViewSize().y; } }

	/// <summary>The clipped area's size; a panel that does not clip sees the whole screen.</summary>
	public Vector2 GetViewSize()
	{
		return clipping == UIDrawCall.Clipping.None ? new Vector2(Screen.width, Screen.height) : clipSize;
	}

	/// <summary>Sets the clipped area's size; x and y are not kept.</summary>
	public void SetRect(float x, float y, float w, float h) { clipSize = new Vector2(w, h); }
}

public class UIRoot : MonoBehaviour { }
