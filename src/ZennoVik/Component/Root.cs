using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using ZennoVik.Tween;

namespace ZennoVik.Component
{
	/// <summary>
	/// The scene object "Root" (with its child "Camera"). It shows and hides the containers under
	/// Root/Camera, routes the finger events of the input detectors its has... flags name to the
	/// touched objects, and owns the key manager.
	/// </summary>
	public class Root : Container
	{
		public delegate float OnAfterContainerVolatileDelegate();

		/// <summary>
		/// Run once by the next ShowContainer, right after the container is created (before it
		/// prepares), then cleared.
		/// </summary>
		public OnAfterContainerVolatileDelegate onAfterShowContainerVolatileDelegate;

		/// <summary>
		/// The same for the next ToggleContainer.
		/// </summary>
		public OnAfterContainerVolatileDelegate onAfterToggleContainerVolatileDelegate;

		// Read at Start (the game sets them in Awake after base.Awake).
		public bool hasTapRecognizer;
		public bool hasFingerDownDetector;
		public bool hasFingerUpDetector;
		public bool hasFingerHoverDetector;
		public bool hasDragRecognizer;
		public bool hasFingerMotionDetector;
		/// <summary>
		/// A finger-up goes to every touched object that handles it, nearest first, instead of
		/// only the nearest.
		/// </summary>
		public bool isPenetrableFingerUp;

		public KeyEventManager keyEventManager;

		// Seconds a container fades in or out when ToggleContainer is asked to.
		const float FadeDuration = 0.5f;

		readonly Dictionary<Type, Container> containers = new Dictionary<Type, Container>();

		public override void Awake()
		{
			base.Awake();
			keyEventManager = gameObject.AddComponentOnce<KeyEventManager>();
		}

		public override IEnumerator Start()
		{
			AddInputDetectors();
			return base.Start();
		}

		/// <summary>
		/// Root's own anchors, at the screen's edges and corners.
		/// </summary>
		public Dictionary<Anchor.Side, Anchor.AnchorPoint> anchorMap
		{
			get
			{
				CreateAnchors();
				return anchors;
			}
		}

		/// <summary>
		/// The Root/Camera object.
		/// </summary>
		public GameObject FindCamera()
		{
			Transform cameraTransform = transform.Find("Camera");
			return cameraTransform != null ? cameraTransform.gameObject : null;
		}

		// Containers

		/// <summary>
		/// Creates T under Root/Camera, named "Container" plus the last part of T's namespace
		/// (Controller.Game.Map.Container gives "ContainerMap"); a T already shown is replaced.
		/// </summary>
		public void ShowContainer<T>() where T : Container
		{
			CreateContainer<T>();
			RunOnce(ref onAfterShowContainerVolatileDelegate);
		}

		/// <summary>
		/// Hides THide (destroys it) and shows TShow as ShowContainer does. fadeIn fades TShow in
		/// from transparent; fadeOut fades THide out before it is destroyed.
		/// </summary>
		public void ToggleContainer<TShow, THide>(bool fadeIn, bool fadeOut) where TShow : Container where THide : Container
		{
			Hide(typeof(THide), fadeOut);
			TShow shown = CreateContainer<TShow>();
			if (fadeIn)
			{
				Fade(shown, 0f, shown.alpha);
			}
			RunOnce(ref onAfterToggleContainerVolatileDelegate);
		}

		/// <summary>
		/// Destroys the shown T (at the end of the frame; GetContainer no longer finds it).
		/// </summary>
		public void HideContainer<T>() where T : Container
		{
			Hide(typeof(T), false);
		}

		/// <summary>
		/// The shown T, or null when there is none or it has been hidden or deactivated.
		/// </summary>
		public T GetContainer<T>() where T : Container
		{
			Container container;
			if (containers.TryGetValue(typeof(T), out container) && container != null && container.gameObject.activeSelf)
			{
				return (T)container;
			}
			foreach (Container other in containers.Values)
			{
				if (other != null && other is T && other.gameObject.activeSelf)
				{
					return (T)other;
				}
			}
			return null;
		}

		T CreateContainer<T>() where T : Container
		{
			Hide(typeof(T), false);
			GameObject cameraObject = FindCamera();
			Transform parent = cameraObject != null ? cameraObject.transform : transform;
			string ns = typeof(T).Namespace;
			string objectName = "Container" + (string.IsNullOrEmpty(ns) ? typeof(T).Name : ns.Substring(ns.LastIndexOf('.') + 1));
			T container = InstantiateUnder<T>(parent, objectName);
			containers[typeof(T)] = container;
			return container;
		}

		void Hide(Type type, bool fadeOut)
		{
			Container container;
			if (!containers.TryGetValue(type, out container))
			{
				return;
			}
			containers.Remove(type);
			if (container == null)
			{
				return;
			}
			if (fadeOut)
			{
				Fade(container, container.alpha, 0f);
				Destroy(container.gameObject, FadeDuration);
			}
			else
			{
				Destroy(container.gameObject);
			}
		}

		static void Fade(Container container, float from, float to)
		{
			Alpha tween = container.gameObject.AddComponentOnce<Alpha>();
			tween.from = from;
			tween.to = to;
			tween.duration = FadeDuration;
			tween.Run();
		}

		static void RunOnce(ref OnAfterContainerVolatileDelegate callback)
		{
			OnAfterContainerVolatileDelegate call = callback;
			callback = null;
			if (call != null)
			{
				call();
			}
		}

		// Input: screen position -> world (Root/Camera) -> 2D colliders there, nearest first
		// (smallest world z, then the latest created) -> the nearest one with the handler.

		void AddInputDetectors()
		{
			if (hasFingerDownDetector)
			{
				gameObject.AddComponentOnce<FingerDownDetector>().OnFingerDown += ev => Route(ev.Position, ev, false, "DidFingerDown");
			}
			if (hasFingerUpDetector)
			{
				gameObject.AddComponentOnce<FingerUpDetector>().OnFingerUp += ev => Route(ev.Position, ev, isPenetrableFingerUp, "DidFingerUp");
			}
			if (hasFingerMotionDetector)
			{
				gameObject.AddComponentOnce<FingerMotionDetector>().OnFingerMove += ev => Route(ev.Position, ev, false, "DidFingerMove");
			}
			if (hasTapRecognizer)
			{
				gameObject.AddComponentOnce<TapRecognizer>().OnTap += gesture => Route(gesture.Position, gesture, false, "DidSingleTap", "DidTap");
			}
			if (hasFingerHoverDetector)
			{
				FingerHoverDetector hover = gameObject.AddComponentOnce<FingerHoverDetector>();
				hover.Raycaster = PickHoverTarget;
				hover.OnFingerHover += ev =>
				{
					if (ev.Selection != null)
					{
						Call(ev.Selection, "DidFingerHover", ev);
					}
				};
			}
			if (hasDragRecognizer)
			{
				// No component handles drags; the recognizer only tracks them.
				gameObject.AddComponentOnce<DragRecognizer>();
			}
		}

		GameObject PickHoverTarget(Vector2 screenPosition)
		{
			foreach (GameObject target in HitObjects(screenPosition))
			{
				if (Handles(target, "DidFingerHover", typeof(FingerHoverEvent)))
				{
					return target;
				}
			}
			return null;
		}

		/// <summary>
		/// Gives the event to the nearest touched object with one of the handlers (to every such
		/// object when all is set), with Selection set to that object.
		/// </summary>
		void Route(Vector2 screenPosition, object ev, bool all, params string[] handlers)
		{
			foreach (GameObject target in HitObjects(screenPosition))
			{
				if (target == null)
				{
					continue;
				}
				bool handles = false;
				foreach (string handler in handlers)
				{
					handles |= Handles(target, handler, ev.GetType());
				}
				if (!handles)
				{
					continue;
				}
				FingerEvent fingerEvent = ev as FingerEvent;
				if (fingerEvent != null)
				{
					fingerEvent.Selection = target;
					fingerEvent.Position = screenPosition;
				}
				TapGesture tap = ev as TapGesture;
				if (tap != null)
				{
					tap.Selection = target;
					tap.Position = screenPosition;
				}
				foreach (string handler in handlers)
				{
					Call(target, handler, ev);
				}
				if (!all)
				{
					return;
				}
			}
		}

		List<GameObject> HitObjects(Vector2 screenPosition)
		{
			Vector3 world = ScreenToWorld(screenPosition);
			List<GameObject> hits = new List<GameObject>();
			foreach (Collider2D hit in Physics2D.OverlapPointAll(new Vector2(world.x, world.y)))
			{
				if (hit != null && !GameObjectExtension.IsRemoved(hit) && !hits.Contains(hit.gameObject))
				{
					hits.Add(hit.gameObject);
				}
			}
			hits.Sort((a, b) =>
			{
				int byDepth = a.transform.position.z.CompareTo(b.transform.position.z);
				return byDepth != 0 ? byDepth : b.GetInstanceID().CompareTo(a.GetInstanceID());
			});
			return hits;
		}

		Vector3 ScreenToWorld(Vector2 screenPosition)
		{
			GameObject cameraObject = FindCamera();
			Camera view = cameraObject != null ? cameraObject.GetComponent<Camera>() : null;
			if (view == null)
			{
				view = Camera.main;
			}
			if (view == null)
			{
				return new Vector3(screenPosition.x - Anchor.AnchorPoint.ScreenWidth / 2f, screenPosition.y - Anchor.AnchorPoint.ScreenHeight / 2f, 0f);
			}
			return view.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, 0f));
		}

		// Handlers are plain methods found by name (any access level, with the event argument or
		// none), as Unity's SendMessage finds them.

		static readonly Dictionary<(Type, string, Type), MethodInfo> handlerCache = new Dictionary<(Type, string, Type), MethodInfo>();

		static bool Handles(GameObject target, string handler, Type argumentType)
		{
			foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
			{
				if (behaviour != null && !GameObjectExtension.IsRemoved(behaviour) && FindHandler(behaviour.GetType(), handler, argumentType) != null)
				{
					return true;
				}
			}
			return false;
		}

		static void Call(GameObject target, string handler, object argument)
		{
			foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
			{
				if (behaviour == null || GameObjectExtension.IsRemoved(behaviour))
				{
					continue;
				}
				MethodInfo method = FindHandler(behaviour.GetType(), handler, argument.GetType());
				if (method == null)
				{
					continue;
				}
				try
				{
					method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new object[] { argument });
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException ?? e);
				}
			}
		}

		static MethodInfo FindHandler(Type type, string handler, Type argumentType)
		{
			var key = (type, handler, argumentType);
			MethodInfo found;
			if (handlerCache.TryGetValue(key, out found))
			{
				return found;
			}
			MethodInfo withoutArgument = null;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name != handler || method.IsAbstract || method.IsGenericMethodDefinition)
					{
						continue;
					}
					ParameterInfo[] parameters = method.GetParameters();
					if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(argumentType))
					{
						found = method;
						break;
					}
					if (parameters.Length == 0 && withoutArgument == null)
					{
						withoutArgument = method;
					}
				}
			}
			found = found ?? withoutArgument;
			handlerCache[key] = found;
			return found;
		}
	}
}
