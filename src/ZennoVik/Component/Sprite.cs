using UnityEngine;

namespace ZennoVik.Component
{
	/// <summary>
	/// An atlas image, drawn by the NGUI UISprite on the same GameObject (200 x 200 unless sized).
	/// It prepares only once its atlas is loaded; atlas and image changes apply at once.
	/// </summary>
	public class Sprite : Base
	{
		UISprite widget;
		string requestedAtlas;

		public UISprite sprite
		{
			get
			{
				if (widget == null && this)
				{
					widget = GetComponent<UISprite>();
					if (widget == null)
					{
						widget = gameObject.AddComponent<UISprite>();
						widget.width = 200;
						widget.height = 200;
					}
				}
				return widget;
			}
		}

		public override void Awake()
		{
			base.Awake();
			UISprite created = sprite;
		}

		public string atlasName
		{
			get { return sprite.atlasName; }
			set
			{
				sprite.atlasName = value;
				if (instantiated)
				{
					RequestAtlas();
				}
			}
		}

		/// <summary>
		/// The sprite's name inside the atlas.
		/// </summary>
		public string imageName
		{
			get { return sprite.spriteName; }
			set { sprite.spriteName = value; }
		}

		/// <summary>
		/// Euler angles (local).
		/// </summary>
		public Vector3 rotation
		{
			get { return transform.localEulerAngles; }
			set { transform.localEulerAngles = value; }
		}

		public override float alpha
		{
			get { return sprite.alpha; }
			set { sprite.alpha = value; }
		}

		public override int depth
		{
			get { return sprite.depth; }
			set { sprite.depth = value; }
		}

		protected override Vector2 widgetSize
		{
			get { return sprite.localSize; }
		}

		protected override bool IsResourceReady()
		{
			string atlas = atlasName;
			if (string.IsNullOrEmpty(atlas))
			{
				return true;
			}
			if (atlas != requestedAtlas)
			{
				requestedAtlas = atlas;
				ResourceLoader.instance.PrepareAtlas(atlas);
			}
			return ResourceLoader.instance.IsReadyAtlas(atlas);
		}

		/// <summary>
		/// Starts loading an atlas set after preparation (the name shows at once).
		/// </summary>
		void RequestAtlas()
		{
			string atlas = atlasName;
			requestedAtlas = atlas;
			if (!string.IsNullOrEmpty(atlas) && !ResourceLoader.instance.IsReadyAtlas(atlas))
			{
				ResourceLoader.instance.PrepareAtlas(atlas);
			}
		}
	}
}
