// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Transform).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Base of everything the engine owns. A destroyed object compares equal to null.</summary>
	public class Object
	{
		static int lastInstanceId;
		readonly int instanceId = ++lastInstanceId;
		string objectName = "";
		internal bool destroyed;

		public string name
		{
			get { return this is Component c && (object)c.owner != null ? c.owner.name : objectName; }
			set { if (this is Component c && (object)c.owner != null) c.owner.name = value; else objectName = value ?? ""; }
		}

		/// <summary>Increases with creation order.</summary>
		public int GetInstanceID() => instanceId;

		/// <summary>Destroys the object at the end of the current frame.</summary>
		public static void Destroy(Object obj) => EngineHost.QueueDestroy(obj, 0f);
		/// <summary>Destroys the object at the end of the frame once t seconds of game time have passed.</summary>
		public static void Destroy(Object obj, float t) => EngineHost.QueueDestroy(obj, t);
		/// <summary>
		/// The body is empty in this stub, so the call has no effect, unlike Unity, which keeps the
		/// target alive when a new scene is loaded.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull == bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object exists) => (object)exists != null && !exists.destroyed;

		/// <summary>Reference equality (the engine keeps objects in lists; use == for Unity's null semantics).</summary>
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => instanceId;
		public override string ToString() => name + " (" + GetType().FullName + ")";
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool selfActive = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			EngineHost.objects.Add(this);
			transform = (Transform)AddComponent(typeof(Transform));
		}

		public Transform transform { get; }
		/// <summary>
		/// Any int is stored here, unlike Unity, which accepts only layers 0 to 31 and logs an
		/// error for any other value.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => selfActive && (transform.parentTransform is null || transform.parentTransform.owner.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			bool was = activeInHierarchy;
			selfActive = value;
			if (was != activeInHierarchy) EngineHost.ActiveChanged(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>Creates the component; a MonoBehaviour gets Awake at once when the object is active in the hierarchy.</summary>
		public Component AddComponent(Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + type);
				return null;
			}
			if (type == typeof(Transform) && (object)transform != null) return transform;
			Component.constructingFor = this;
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			catch (System.Reflection.TargetInvocationException e) { throw e.InnerException ?? e; }
			finally { Component.constructingFor = null; }
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				EngineHost.behaviours.Add(mb);
				if (activeInHierarchy) EngineHost.Awake(mb);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (!c.destroyed && c is T t) return t;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}
		/// <summary>First T on this object or a descendant (depth first), active objects only.</summary>
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(transform, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.owner.activeInHierarchy) return;
			list.AddRange(t.owner.GetComponents<T>());
			foreach (Transform child in t.children.ToArray()) Collect(child, includeInactive, list);
		}
		/// <summary>First T on this object or its ancestors.</summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t is not null; t = t.parentTransform)
			{
				T found = t.owner.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		/// <summary>Calls the named method on every MonoBehaviour of this active object (nothing is logged when none has it).</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			// The options argument is ignored in this stub, so RequireReceiver logs nothing when
			// no behaviour has the method, unlike Unity, which logs an error in that case.
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour mb)) continue;
				var m = Messages.Find(mb.GetType(), methodName, value?.GetType());
				if (m != null) Messages.Invoke(mb, m, value);
			}
		}

		/// <summary>By name, or by path ("Root/Camera/Container"; a leading "/" anchors at a root); active objects only.</summary>
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in EngineHost.objects)
			{
				if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				int i = parts.Length - 2;
				for (; i >= 0; i--)
				{
					t = t.parentTransform;
					if (t is null || t.owner.name != parts[i]) break;
				}
				if (i < 0 && (!rooted || t.parentTransform is null)) return go;
			}
			return null;
		}

		/// <summary>A new object with a MeshRenderer (default material) and a MeshCollider.</summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshRenderer>().material = new Material("Default-Material");
			// Every primitive type gets a MeshCollider and no MeshFilter here, unlike Unity, which
			// adds a MeshFilter and a collider shaped to the type, such as a BoxCollider for a
			// Cube or a SphereCollider for a Sphere.
			go.AddComponent<MeshCollider>();
			return go;
		}
	}

	public class Component : Object
	{
		[ThreadStatic] internal static GameObject constructingFor;
		internal GameObject owner;

		protected Component() { owner = constructingFor; constructingFor = null; }

		public GameObject gameObject => owner;
		public Transform transform => owner?.transform;

		public T GetComponent<T>() => owner.GetComponent<T>();
		public Component GetComponent(Type type) => owner.GetComponent(type);
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();

		public void SendMessage(string methodName) => owner.SendMessage(methodName);
		public void SendMessage(string methodName, SendMessageOptions options) => owner.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => owner.SendMessage(methodName, value, options);
	}

	/// <summary>Position and scale in a hierarchy; rotation is kept as local Euler angles only and plays no part in world maths.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		protected Transform() { }

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		/// <summary>World position: parent.position + parent.lossyScale * localPosition.</summary>
		public Vector3 position
		{
			get { return parentTransform is null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set { localPosition = parentTransform is null ? value : Divide(value - parentTransform.position, parentTransform.lossyScale); }
		}

		public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		/// <summary>Setting it keeps the world position and scale, like Unity.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentTransform)) return;
			for (Transform t = p; t is not null; t = t.parentTransform)
				if (ReferenceEquals(t, this)) { Debug.LogError("Cannot make " + name + " a child of itself"); return; }
			Vector3 worldPosition = position, worldScale = lossyScale;
			bool wasActive = owner.activeInHierarchy;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				localScale = p is null ? worldScale : Divide(worldScale, p.lossyScale);
			}
			if (wasActive != owner.activeInHierarchy) EngineHost.ActiveChanged(owner);
		}

		static Vector3 Divide(Vector3 a, Vector3 b) =>
			new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		/// <summary>Child by name or relative path ("A/B"), inactive children included.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (next is null) return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}
}
