using System;
using System.Collections;
using UnityEngine;
using ZennoVik.Tween;
using ZennoVik.Utility.Sequence;

namespace ZennoVik.Component
{
	/// <summary>
	/// Root of every framework component. Unity's Start calls Prepare(), whose overrides queue
	/// steps on prepareDelegate; the steps then run in order, and a step that returns false holds
	/// preparation back: it (and the steps after it) is tried again next frame. When every step has
	/// passed and the component's resources are ready (a container's lists, a sprite's atlas, a
	/// texture's image), instantiated turns true and Perform() starts as a coroutine.
	/// performed is left to the game.
	/// </summary>
	public class Base : MonoBehaviour
	{
		public delegate bool PrepareDelegate();

		public PrepareDelegate prepareDelegate;

		/// <summary>
		/// Set by the game when its own setup is complete; the framework never sets it.
		/// </summary>
		public bool performed;

		// The size of the press in PumpOnce, relative to the resting scale.
		const float PumpRatio = 1.2f;

		bool isInstantiated;
		float ownAlpha = 1f;
		int ownDepth;
		int ownSortingOrder;
		Sequencer sequencer;
		Anchor.AnchorPoint anchorPoint;
		Vector3 colliderSize;
		bool colliderSizeSet;
		Vector3 colliderCenter;
		Vector3 pumpRestScale;
		float pumpEndTime = -1f;

		/// <summary>
		/// True once the prepare steps have passed and Perform has been started.
		/// </summary>
		public bool instantiated
		{
			get { return isInstantiated; }
		}

		public virtual void Awake()
		{
		}

		public virtual IEnumerator Start()
		{
			Prepare();
			// The invocation list is read again each time, so steps added by a step still run.
			int next = 0;
			while (true)
			{
				Delegate[] steps = prepareDelegate == null ? new Delegate[0] : prepareDelegate.GetInvocationList();
				if (next >= steps.Length)
				{
					break;
				}
				if (((PrepareDelegate)steps[next])())
				{
					next++;
				}
				else
				{
					yield return null;
				}
			}
			while (!IsResourceReady())
			{
				yield return null;
			}
			isInstantiated = true;
			StartCoroutine(Perform());
		}

		/// <summary>
		/// Overrides add their steps to prepareDelegate and then call base.Prepare(); the steps
		/// run after Prepare returns, in the order they were added.
		/// </summary>
		public virtual void Prepare()
		{
		}

		public virtual IEnumerator Perform()
		{
			yield break;
		}

		/// <summary>
		/// Sequences, tweens and key registrations end with the object; nothing else to release.
		/// </summary>
		public virtual void OnDestroy()
		{
		}

		/// <summary>
		/// Whether what the component shows has loaded; asked each frame after the prepare steps
		/// until it is true.
		/// </summary>
		protected virtual bool IsResourceReady()
		{
			return true;
		}

		/// <summary>
		/// Creates a child GameObject named after T with component T (and T's prefab values) and
		/// returns it at once; T prepares from its Start, after the caller has set its fields.
		/// </summary>
		public T Instantiate<T>() where T : Base
		{
			return InstantiateUnder<T>(transform, null);
		}

		protected T InstantiateUnder<T>(Transform parent, string objectName) where T : Base
		{
			GameObject child = new GameObject(objectName ?? typeof(T).Name);
			child.transform.SetParent(parent, false);
			child.transform.localPosition = Vector3.zero;
			child.transform.localScale = Vector3.one;
			T component = child.AddComponent<T>();
			PrefabSetting.Apply(component);
			return component;
		}

		// Transform

		/// <summary>
		/// Local position (in the parent's or anchor's space); z orders the layers, nearer is
		/// smaller.
		/// </summary>
		public virtual Vector3 position
		{
			get { return transform.localPosition; }
			set { transform.localPosition = value; }
		}

		public virtual Vector3 scale
		{
			get { return transform.localScale; }
			set { transform.localScale = value; }
		}

		/// <summary>
		/// The anchor the object is parented to. Setting it moves the object under that anchor,
		/// keeping its local position.
		/// </summary>
		public Anchor.AnchorPoint targetAnchor
		{
			get { return anchorPoint != null ? anchorPoint : GetComponentInParent<Anchor.AnchorPoint>(); }
			set
			{
				anchorPoint = value;
				if (value != null)
				{
					transform.SetParent(value.transform, false);
				}
			}
		}

		// Appearance (a widget component keeps these in its NGUI widget)

		public virtual float alpha
		{
			get { return ownAlpha; }
			set { ownAlpha = value; }
		}

		/// <summary>
		/// The alpha drawn: own alpha times the alpha of every framework component above.
		/// </summary>
		public float finalAlpha
		{
			get
			{
				float result = alpha;
				for (Transform t = transform.parent; t != null; t = t.parent)
				{
					Base owner = t.GetComponent<Base>();
					if (owner != null)
					{
						result *= owner.alpha;
					}
				}
				return result;
			}
		}

		public virtual int depth
		{
			get { return ownDepth; }
			set { ownDepth = value; }
		}

		public virtual int sortingOrder
		{
			get { return ownSortingOrder; }
			set { ownSortingOrder = value; }
		}

		/// <summary>
		/// The drawn size: the widget's size, 200 x 200 for a component without a widget.
		/// </summary>
		protected virtual Vector2 widgetSize
		{
			get { return new Vector2(200f, 200f); }
		}

		public Sequencer sequence
		{
			get
			{
				if (sequencer == null)
				{
					sequencer = new Sequencer(this);
				}
				return sequencer;
			}
		}

		// Hit area

		/// <summary>
		/// Size of the tap area: the BoxCollider2D's size when there is one, else what was set,
		/// else the widget size. Setting it resizes the collider.
		/// </summary>
		public Vector3 boxColliderSize
		{
			get
			{
				BoxCollider2D box = ActiveBoxCollider();
				if (box != null)
				{
					return new Vector3(box.size.x, box.size.y, colliderSize.z);
				}
				return colliderSizeSet ? colliderSize : (Vector3)widgetSize;
			}
			set
			{
				colliderSize = value;
				colliderSizeSet = true;
				BoxCollider2D box = ActiveBoxCollider();
				if (box != null)
				{
					box.size = new Vector2(value.x, value.y);
				}
			}
		}

		public Vector3 boxColliderCenter
		{
			get
			{
				BoxCollider2D box = ActiveBoxCollider();
				return box != null ? (Vector3)box.offset : colliderCenter;
			}
			set
			{
				colliderCenter = value;
				BoxCollider2D box = ActiveBoxCollider();
				if (box != null)
				{
					box.offset = new Vector2(value.x, value.y);
				}
			}
		}

		/// <summary>
		/// Makes the object tappable: a BoxCollider2D of boxColliderSize.
		/// </summary>
		public void AddBoxCollider2D()
		{
			BoxCollider2D box = ActiveBoxCollider();
			if (box == null)
			{
				box = gameObject.AddComponent<BoxCollider2D>();
			}
			FitCollider(box);
		}

		/// <summary>
		/// Removes every collider of the object, so no more touches reach it.
		/// </summary>
		public void RemoveAllCollider()
		{
			foreach (Collider2D box in GetComponents<Collider2D>())
			{
				if (box != null)
				{
					box.enabled = false;
					Destroy(box);
				}
			}
			foreach (Collider collider in GetComponents<Collider>())
			{
				if (collider != null)
				{
					collider.enabled = false;
					Destroy(collider);
				}
			}
		}

		internal void FitCollider(BoxCollider2D box)
		{
			Vector3 size = colliderSizeSet ? colliderSize : (Vector3)widgetSize;
			box.size = new Vector2(size.x, size.y);
			box.offset = new Vector2(colliderCenter.x, colliderCenter.y);
		}

		BoxCollider2D ActiveBoxCollider()
		{
			foreach (BoxCollider2D box in GetComponents<BoxCollider2D>())
			{
				if (box != null && box.enabled)
				{
					return box;
				}
			}
			return null;
		}

		// Motion, on the tween components of ZennoVik.Tween

		/// <summary>
		/// A one-shot press: the scale grows to 1.2 times its rest size and returns.
		/// </summary>
		public void PumpOnce()
		{
			PumpOnce(0.25f, EaseType.easeOutBack, 0.5f, EaseType.easeOutBack, 0f);
		}

		public void PumpOnce(float duration, EaseType easeType)
		{
			PumpOnce(duration, easeType, duration, easeType, 0f);
		}

		/// <summary>
		/// Grows over growDuration, returns to the rest size over returnDuration, after delay
		/// seconds. A pump started while one runs keeps the first one's rest size.
		/// </summary>
		public void PumpOnce(float growDuration, EaseType growEaseType, float returnDuration, EaseType returnEaseType, float delay)
		{
			if (Time.time >= pumpEndTime)
			{
				pumpRestScale = transform.localScale;
			}
			pumpEndTime = Time.time + delay + growDuration + returnDuration;
			Vector3 rest = pumpRestScale;
			Scale tween = Fresh(gameObject.AddComponentOnce<Scale>(), growDuration, growEaseType);
			tween.delay = delay;
			tween.to = new Vector3(rest.x * PumpRatio, rest.y * PumpRatio, rest.z);
			tween.onCompleteCallback = () =>
			{
				Fresh(tween, returnDuration, returnEaseType);
				tween.to = rest;
				tween.Run();
			};
			tween.Run();
		}

		public void MoveToX(float to, float duration)
		{
			MoveToX(to, duration, EaseType.linear);
		}

		public void MoveToX(float to, float duration, EaseType easeType)
		{
			PositionX tween = Fresh(gameObject.AddComponentOnce<PositionX>(), duration, easeType);
			tween.to = to;
			tween.Run();
		}

		public void MoveToY(float to, float duration)
		{
			MoveToY(to, duration, EaseType.linear);
		}

		public void MoveToY(float to, float duration, EaseType easeType)
		{
			PositionY tween = Fresh(gameObject.AddComponentOnce<PositionY>(), duration, easeType);
			tween.to = to;
			tween.Run();
		}

		/// <summary>
		/// Moves by delta along x from where the object is now.
		/// </summary>
		public void MoveByX(float delta, float duration, EaseType easeType)
		{
			MoveToX(transform.localPosition.x + delta, duration, easeType);
		}

		/// <summary>
		/// Fades from the current alpha to 1.
		/// </summary>
		public void FadeIn(float duration)
		{
			FadeIn(duration, 0f, EaseType.linear);
		}

		public void FadeIn(float duration, float delay, EaseType easeType)
		{
			FadeTo(1f, duration, delay, easeType);
		}

		public void FadeOut(float duration)
		{
			FadeTo(0f, duration, 0f, EaseType.linear);
		}

		public void ScaleTo(Vector3 to, float duration)
		{
			ScaleTo(to, duration, EaseType.linear);
		}

		public void ScaleTo(Vector3 to, float duration, EaseType easeType)
		{
			Scale tween = Fresh(gameObject.AddComponentOnce<Scale>(), duration, easeType);
			tween.to = to;
			tween.Run();
		}

		void FadeTo(float to, float duration, float delay, EaseType easeType)
		{
			Alpha tween = Fresh(gameObject.AddComponentOnce<Alpha>(), duration, easeType);
			tween.style = Alpha.Style.none;
			tween.delay = delay;
			tween.to = to;
			tween.Run();
		}

		/// <summary>
		/// Readies a (possibly reused) tween component for a new one-shot run from the current
		/// value.
		/// </summary>
		static T Fresh<T>(T tween, float duration, EaseType easeType) where T : TweenBase
		{
			tween.duration = duration;
			tween.easeType = easeType;
			tween.delay = 0f;
			tween.loopType = LoopType.none;
			tween.onCompleteCallback = null;
			tween.onCompleteCallbackName = null;
			return tween;
		}
	}
}
