// Stand-in for the Unity engine: touch and key input fed by the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319 }

	public struct Touch
	{
		public int fingerId;
		/// <summary>Screen pixels, origin at the bottom left.</summary>
		public Vector2 position;
		/// <summary>Movement since this finger's previous touch.</summary>
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>
	/// Touches of this frame: at most one queued touch per finger; a finger that is down with nothing queued
	/// reports Stationary at its last position, as on a device.
	/// </summary>
	public static class Input
	{
		static readonly SortedDictionary<int, Queue<Touch>> queued = new SortedDictionary<int, Queue<Touch>>();
		static readonly SortedDictionary<int, Vector2> down = new SortedDictionary<int, Vector2>();
		static readonly List<Touch> current = new List<Touch>();
		static HashSet<KeyCode> keysQueued = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		public static int touchCount => current.Count;
		public static Touch GetTouch(int index) => current[index];
		public static Touch[] touches => current.ToArray();
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

		internal static void Queue(int finger, Vector2 position, TouchPhase phase)
		{
			if (!queued.TryGetValue(finger, out Queue<Touch> q)) queued[finger] = q = new Queue<Touch>();
			q.Enqueue(new Touch { fingerId = finger, position = position, phase = phase });
		}

		internal static void QueueKeyUp(KeyCode key) => keysQueued.Add(key);

		internal static void Deliver()
		{
			current.Clear();
			foreach (int finger in queued.Keys.Union(down.Keys).OrderBy(f => f).ToArray())
			{
				bool isDown = down.TryGetValue(finger, out Vector2 last);
				if (queued.TryGetValue(finger, out Queue<Touch> q) && q.Count > 0)
				{
					Touch t = q.Dequeue();
					t.deltaPosition = isDown && t.phase != TouchPhase.Began ? t.position - last : Vector2.zero;
					if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) down.Remove(finger);
					else down[finger] = t.position;
					current.Add(t);
				}
				else if (isDown)
					current.Add(new Touch { fingerId = finger, position = last, phase = TouchPhase.Stationary });
			}
			keysUp = keysQueued;
			keysQueued = new HashSet<KeyCode>();
		}

		internal static void Clear()
		{
			queued.Clear();
			down.Clear();
			current.Clear();
			keysQueued.Clear();
			keysUp.Clear();
		}
	}
}
