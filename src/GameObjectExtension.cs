using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Component helpers used all over the game, on GameObject.
/// </summary>
public static class GameObjectExtension
{
	// Components removed with RemoveComponent and not yet destroyed (Destroy waits for the end of
	// the frame): they count as gone, so a later AddComponentOnce in the same frame adds a fresh one.
	static readonly HashSet<Component> removed = new HashSet<Component>();

	/// <summary>
	/// The object's component of type T, added when it has none. A BoxCollider2D added to a
	/// framework component is sized like its widget (or its boxColliderSize), as a collider added
	/// to a sprite fits the sprite.
	/// </summary>
	public static T AddComponentOnce<T>(this GameObject gameObject) where T : Component
	{
		T component = Find<T>(gameObject);
		if (component != null)
		{
			return component;
		}
		component = gameObject.AddComponent<T>();
		BoxCollider2D box = component as BoxCollider2D;
		if (box != null)
		{
			ZennoVik.Component.Base owner = gameObject.GetComponent<ZennoVik.Component.Base>();
			if (owner != null)
			{
				owner.FitCollider(box);
			}
		}
		return component;
	}

	/// <summary>
	/// Destroys the object's component of type T, if any. A behaviour or collider is disabled at
	/// once, so it stops working before the end-of-frame destroy; removing the tween driver
	/// (iTween) stops its tweens at once.
	/// </summary>
	public static void RemoveComponent<T>(this GameObject gameObject) where T : Component
	{
		T component = Find<T>(gameObject);
		if (component == null)
		{
			return;
		}
		if (removed.Count > 64)
		{
			removed.RemoveWhere(c => c == null);
		}
		removed.Add(component);
		ZennoVik.Tween.iTween driver = component as ZennoVik.Tween.iTween;
		if (driver != null)
		{
			driver.dying = true;
		}
		Behaviour behaviour = component as Behaviour;
		if (behaviour != null)
		{
			behaviour.enabled = false;
		}
		Collider collider = component as Collider;
		if (collider != null)
		{
			collider.enabled = false;
		}
		Object.Destroy(component);
	}

	public static bool HasComponent<T>(this GameObject gameObject) where T : Component
	{
		return Find<T>(gameObject) != null;
	}

	/// <summary>
	/// Whether the component was removed with RemoveComponent (and so counts as gone).
	/// </summary>
	internal static bool IsRemoved(Component component)
	{
		return removed.Contains(component);
	}

	static T Find<T>(GameObject gameObject) where T : Component
	{
		foreach (T component in gameObject.GetComponents<T>())
		{
			if (component != null && !removed.Contains(component))
			{
				return component;
			}
		}
		return null;
	}
}
