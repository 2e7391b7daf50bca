/*
 * Wraps the NGUI UILabel on its GameObject, finding or adding it on first use, so text, font size,
 * alpha, depth and size all read and write that one label.
 */
using UnityEngine;

namespace ZennoVik.Component
{
	/// <summary>
	/// A text, drawn by the NGUI UILabel on the same GameObject.
	/// </summary>
	public class Label : Base
	{
		UILabel widget;

		public UILabel label
		{
			get
			{
				// Once the component is destroyed, "this" is false and a missing widget comes back
				// null.
				if (widget == null && this)
				{
					widget = GetComponent<UILabel>();
					if (widget == null)
					{
						widget = gameObject.AddComponent<UILabel>();
					}
				}
				return widget;
			}
		}

		public override void Awake()
		{
			base.Awake();
			// Reading the property here makes the UILabel exist before any other code touches it.
			UILabel created = label;
		}

		public string text
		{
			get { return label.text; }
			set { label.text = value; }
		}

		public int fontSize
		{
			get { return label.fontSize; }
			set { label.fontSize = value; }
		}

		public override float alpha
		{
			get { return label.alpha; }
			set { label.alpha = value; }
		}

		public override int depth
		{
			get { return label.depth; }
			set { label.depth = value; }
		}

		protected override Vector2 widgetSize
		{
			get { return label.localSize; }
		}
	}
}
