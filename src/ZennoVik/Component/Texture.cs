using System;
using UnityEngine;

namespace ZennoVik.Component
{
	/// <summary>
	/// A single image, drawn by the NGUI UITexture on the same GameObject: either a resource path
	/// (imageName, loaded through ResourceLoader) or a remote image (dataURI, downloaded). It
	/// prepares only once its image has loaded; a later image change applies when loaded.
	/// </summary>
	public class Texture : Base
	{
		public delegate void OnCompleteLoadImageDelegate();

		/// <summary>
		/// Called when an image from dataURI has been downloaded and applied.
		/// </summary>
		public OnCompleteLoadImageDelegate onCompleteLoadImage;

		/// <summary>
		/// URL of a remote image. Set during preparation it loads by itself; set later, call
		/// LoadImage().
		/// </summary>
		public string dataURI;

		UITexture widget;
		bool sizeSet;
		string requestedImage;
		string requestedURI;
		bool loadingImage;

		public UITexture texture
		{
			get
			{
				if (widget == null && this)
				{
					widget = GetComponent<UITexture>();
					if (widget == null)
					{
						widget = gameObject.AddComponent<UITexture>();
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
			UITexture created = texture;
		}

		/// <summary>
		/// Resource path of the image, e.g. "Background/game_02".
		/// </summary>
		public string imageName
		{
			get { return texture.textureName; }
			set
			{
				texture.textureName = value;
				if (instantiated && !string.IsNullOrEmpty(value))
				{
					requestedImage = value;
					ResourceLoader.instance.PrepareTexture(value);
					if (!ApplyLoaded(value) && gameObject.activeInHierarchy)
					{
						StartCoroutine(ApplyWhenLoaded(value));
					}
				}
			}
		}

		/// <summary>
		/// Display size; without one the size of the loaded image is taken.
		/// </summary>
		public Vector2 textureSize
		{
			get { return texture.localSize; }
			set
			{
				texture.width = (int)Math.Round(value.x);
				texture.height = (int)Math.Round(value.y);
				sizeSet = true;
			}
		}

		/// <summary>
		/// Downloads dataURI and shows it, then calls onCompleteLoadImage. A failed download is
		/// logged and leaves the texture as it was.
		/// </summary>
		public void LoadImage()
		{
			string uri = dataURI;
			if (string.IsNullOrEmpty(uri))
			{
				return;
			}
			requestedURI = uri;
			loadingImage = true;
			HTTP.GETBytes(uri, bytes =>
			{
				if (!this || uri != requestedURI)
				{
					return;
				}
				loadingImage = false;
				Texture2D image = new Texture2D(0, 0);
				image.name = uri;
				image.LoadImage(bytes);
				Show(image);
				if (onCompleteLoadImage != null)
				{
					onCompleteLoadImage();
				}
			}, (errorCode, message) =>
			{
				if (!this || uri != requestedURI)
				{
					return;
				}
				loadingImage = false;
				Debug.LogWarning(string.Format("Texture {0}: image {1} not loaded ({2} {3})", name, uri, errorCode, message));
			});
		}

		public override float alpha
		{
			get { return texture.alpha; }
			set { texture.alpha = value; }
		}

		public override int depth
		{
			get { return texture.depth; }
			set { texture.depth = value; }
		}

		protected override Vector2 widgetSize
		{
			get { return texture.localSize; }
		}

		protected override bool IsResourceReady()
		{
			if (!string.IsNullOrEmpty(dataURI))
			{
				if (dataURI != requestedURI)
				{
					LoadImage();
				}
				return !loadingImage;
			}
			string path = imageName;
			if (string.IsNullOrEmpty(path))
			{
				return true;
			}
			if (path != requestedImage)
			{
				requestedImage = path;
				ResourceLoader.instance.PrepareTexture(path);
			}
			return ApplyLoaded(path);
		}

		bool ApplyLoaded(string path)
		{
			if (!ResourceLoader.instance.IsReadyTexture(path))
			{
				return false;
			}
			Show(ResourceLoader.instance.GetTexture(path));
			return true;
		}

		System.Collections.IEnumerator ApplyWhenLoaded(string path)
		{
			while (path == requestedImage && !ApplyLoaded(path))
			{
				yield return null;
			}
		}

		void Show(Texture2D image)
		{
			texture.mainTexture = image;
			if (!sizeSet && image != null && image.width > 0 && image.height > 0)
			{
				texture.width = image.width;
				texture.height = image.height;
			}
		}
	}
}
