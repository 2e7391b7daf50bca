using System.Collections.Generic;
using UnityEngine;

namespace ZennoVik.Component
{
	/// <summary>
	/// A screen: a Panel holding its widgets, and one anchor object per Anchor.Side at the
	/// edges and corners of the 2048 x 1536 screen. It prepares only once the atlases of
	/// prepareAtlasList and the textures of prepareTextureList are loaded.
	/// </summary>
	public class Container : Panel
	{
		public List<string> prepareAtlasList = new List<string>();
		public List<string> prepareTextureList = new List<string>();

		protected readonly Dictionary<Anchor.Side, Anchor.AnchorPoint> anchors = new Dictionary<Anchor.Side, Anchor.AnchorPoint>();

		readonly HashSet<string> requested = new HashSet<string>();

		public override void Awake()
		{
			base.Awake();
			CreateAnchors();
		}

		/// <summary>
		/// Creates T under the anchor of that side (position relative to the anchor) and sets
		/// its targetAnchor.
		/// </summary>
		public T Instantiate<T>(Anchor.Side side) where T : Base
		{
			CreateAnchors();
			Anchor.AnchorPoint anchor = anchors[side];
			T component = InstantiateUnder<T>(anchor.transform, null);
			component.targetAnchor = anchor;
			return component;
		}

		protected void CreateAnchors()
		{
			foreach (Anchor.Side side in System.Enum.GetValues(typeof(Anchor.Side)))
			{
				Anchor.AnchorPoint anchor;
				if (anchors.TryGetValue(side, out anchor) && anchor != null)
				{
					continue;
				}
				GameObject point = new GameObject("Anchor" + side);
				point.transform.SetParent(transform, false);
				point.transform.localPosition = Anchor.AnchorPoint.PositionOf(side);
				anchor = point.AddComponent<Anchor.AnchorPoint>();
				anchor.side = side;
				anchors[side] = anchor;
			}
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

		protected override bool IsResourceReady()
		{
			bool ready = true;
			if (prepareAtlasList != null)
			{
				foreach (string atlas in prepareAtlasList)
				{
					if (requested.Add("atlas:" + atlas))
					{
						ResourceLoader.instance.PrepareAtlas(atlas);
					}
					ready &= ResourceLoader.instance.IsReadyAtlas(atlas);
				}
			}
			if (prepareTextureList != null)
			{
				foreach (string path in prepareTextureList)
				{
					if (requested.Add("texture:" + path))
					{
						ResourceLoader.instance.PrepareTexture(path);
					}
					ready &= ResourceLoader.instance.IsReadyTexture(path);
				}
			}
			return ready;
		}
	}
}
