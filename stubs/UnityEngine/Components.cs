// Stand-in for the Unity engine: built-in components (camera, colliders, renderers) and the 2D point query.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Orthographic camera over a 2048 x 1536 pixel screen, one world unit per pixel, centred on the camera.</summary>
	public class Camera : Behaviour
	{
		const float HalfWidth = 1024f, HalfHeight = 768f;

		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = HalfHeight;
		public int pixelWidth => 2048;
		public int pixelHeight => 1536;

		/// <summary>The first enabled camera on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.objects)
				{
					if (go.destroyed || !go.activeInHierarchy) continue;
					foreach (Component c in go.components) if (c is Camera cam && !cam.destroyed && cam.enabled) return cam;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 cam = transform.position;
			return new Vector3(s.x - HalfWidth + cam.x, s.y - HalfHeight + cam.y, s.z + cam.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 cam = transform.position;
			return new Vector3(w.x - cam.x + HalfWidth, w.y - cam.y + HalfHeight, w.z - cam.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class MeshCollider : Collider { }

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }

		/// <summary>Whether the world point lies inside this collider.</summary>
		public virtual bool OverlapPoint(Vector2 point) => false;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		/// <summary>World box: centre = position + offset * lossyScale, size * |lossyScale|; rotation ignored.</summary>
		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 scale = transform.lossyScale, pos = transform.position;
			float cx = pos.x + offset.x * scale.x, cy = pos.y + offset.y * scale.y;
			float hw = Math.Abs(size.x * scale.x) / 2f, hh = Math.Abs(size.y * scale.y) / 2f;
			return point.x >= cx - hw && point.x <= cx + hw && point.y >= cy - hh && point.y <= cy + hh;
		}
	}

	public static class Physics2D
	{
		/// <summary>Enabled 2D colliders on active objects that contain the world point, in creation order.</summary>
		public static Collider2D[] OverlapPointAll(Vector2 point)
		{
			List<Collider2D> hits = new List<Collider2D>();
			foreach (GameObject go in EngineHost.objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is Collider2D col && !col.destroyed && col.enabled && col.OverlapPoint(point)) hits.Add(col);
			}
			return hits.ToArray();
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
	}

	public class MeshRenderer : Renderer { }
}
