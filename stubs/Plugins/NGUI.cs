// Stand-in for the NGUI renderer: widget state only (alpha, depth, size, text, panel, clip region); nothing is drawn.
// UIDragObject moves its target by the drag it is fed. NGUI's AnimationOrTween enums live in src/AnimationOrTween/AW.cs.
using System.Collections.Generic;
using UnityEngine;

public static class UIDrawCall
{
	public enum Clipping
	{
		None = 0,
		TextureMask = 1,
		SoftClip = 3,
		ConstrainButDontClip = 4,
	}
}

/// <summary>Base widget: colour/alpha, depth, size in pixels and the panel that holds it.</summary>
public class UIWidget : MonoBehaviour
{
	public int depth;
	public int width = 100;
	public int height = 100;

	Color mColor = Color.white;
	UIPanel mPanel;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	/// <summary>Width and height as a vector (scale not applied, as in NGUI).</summary>
	public Vector2 localSize
	{
		get { return new Vector2(width, height); }
	}

	/// <summary>The panel that holds the widget; when none was set, the nearest UIPanel up the hierarchy.
	/// Setting it moves the widget into that panel's list.</summary>
	public UIPanel panel
	{
		get
		{
			if (mPanel == null)
			{
				UIPanel found = GetComponentInParent<UIPanel>();
				if (found != null)
					found.AddWidget(this);
			}
			return mPanel;
		}
		set
		{
			if (value == null)
			{
				if (mPanel != null)
					mPanel.RemoveWidget(this);
				mPanel = null;
			}
			else
				value.AddWidget(this);
		}
	}

	/// <summary>The panel field as set, without the lookup up the hierarchy.</summary>
	internal UIPanel panelField
	{
		get { return mPanel; }
		set { mPanel = value; }
	}

	/// <summary>Snaps the size to the content. A plain widget has no content of its own, so its size stays.</summary>
	public virtual void MakePixelPerfect()
	{
	}

	void OnDestroy()
	{
		if (mPanel != null)
			mPanel.RemoveWidget(this);
	}
}

/// <summary>An atlas sprite, named by atlas and sprite (no atlas data, so the size stays as set).</summary>
public class UISprite : UIWidget
{
	public string atlasName;
	public string spriteName;
}

/// <summary>A texture widget; MakePixelPerfect takes the texture's size when it has one.</summary>
public class UITexture : UIWidget
{
	public Texture mainTexture;
	public string textureName;

	public override void MakePixelPerfect()
	{
		if (mainTexture != null && mainTexture.width > 0 && mainTexture.height > 0)
		{
			width = mainTexture.width;
			height = mainTexture.height;
		}
	}
}

/// <summary>A text widget; MakePixelPerfect sizes it to text length * fontSize * 0.6 by fontSize.</summary>
public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;

	public override void MakePixelPerfect()
	{
		int length = text == null ? 0 : text.Length;
		width = (int)System.Math.Round(length * fontSize * 0.6);
		height = fontSize;
	}
}

/// <summary>Holds widgets and an optional clip region (in the panel's local space, offset by clipOffset).</summary>
public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public int depth;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector2 clipSoftness = new Vector2(4f, 4f);
	public Vector2 clipOffset = Vector2.zero;
	/// <summary>Clip region: centre x, centre y, width, height.</summary>
	public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);

	public readonly List<UIWidget> widgets = new List<UIWidget>();

	public void AddWidget(UIWidget w)
	{
		if (w == null)
			return;
		UIPanel old = w.panelField;
		if (old != null && old != this)
			old.widgets.Remove(w);
		if (!widgets.Contains(w))
			widgets.Add(w);
		w.panelField = this;
	}

	public void RemoveWidget(UIWidget w)
	{
		if (w == null)
			return;
		widgets.Remove(w);
		if (w.panelField == this)
			w.panelField = null;
	}

	/// <summary>False when clipping is on and the widget's centre lies outside the clip region.</summary>
	public bool IsVisible(UIWidget w)
	{
		if (clipping == UIDrawCall.Clipping.None || clipping == UIDrawCall.Clipping.ConstrainButDontClip)
			return true;
		Vector3 wp = w.transform.position;
		Vector3 pp = transform.position;
		Vector3 s = transform.lossyScale;
		float x = s.x != 0f ? (wp.x - pp.x) / s.x : 0f;
		float y = s.y != 0f ? (wp.y - pp.y) / s.y : 0f;
		float cx = baseClipRegion.x + clipOffset.x;
		float cy = baseClipRegion.y + clipOffset.y;
		float hw = baseClipRegion.z * 0.5f;
		float hh = baseClipRegion.w * 0.5f;
		return x >= cx - hw && x <= cx + hw && y >= cy - hh && y <= cy + hh;
	}
}

/// <summary>Moves its target by each drag delta it is fed (screen pixels = world units here).</summary>
public class UIDragObject : MonoBehaviour
{
	public enum DragEffect
	{
		None,
		Momentum,
		MomentumAndSpring,
	}

	public Transform target;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;

	public void OnDrag(Vector2 delta)
	{
		if (!enabled || target == null)
			return;
		target.position = target.position + new Vector3(delta.x, delta.y, 0f);
	}
}
