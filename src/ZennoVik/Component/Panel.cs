using UnityEngine;

namespace ZennoVik.Component
{
	/// <summary>
	/// An NGUI UIPanel on the same GameObject, used to clip the widgets under it.
	/// </summary>
	public class Panel : Base
	{
		UIPanel component;

		public UIPanel panel
		{
			get
			{
				if (component == null && this)
				{
					component = gameObject.AddComponentOnce<UIPanel>();
				}
				return component;
			}
		}

		public override void Awake()
		{
			base.Awake();
			UIPanel created = panel;
		}

		/// <summary>
		/// Clips to the region of that centre and size (panel space); soft clipping is switched
		/// on unless a clipping mode is already set.
		/// </summary>
		public void Clipping(Vector2 center, Vector2 size)
		{
			if (panel.clipping == UIDrawCall.Clipping.None)
			{
				panel.clipping = UIDrawCall.Clipping.SoftClip;
			}
			panel.baseClipRegion = new Vector4(center.x, center.y, size.x, size.y);
		}

		public override float alpha
		{
			get { return panel.alpha; }
			set { panel.alpha = value; }
		}

		public override int depth
		{
			get { return panel.depth; }
			set { panel.depth = value; }
		}
	}
}
