// Replacement for the FingerGestures plug-in: turns the host's touches into finger events and taps.
// The phase enums (FingerMotionPhase, FingerHoverPhase, ContinuousGesturePhase) live in src/EasyTouch.cs.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FingerGestures
{
	/// <summary>One finger on the screen: its touch index and screen position at the event.</summary>
	public class Finger
	{
		public int Index;
		public Vector2 Position;
	}

	internal static Finger MakeFinger(Touch t)
	{
		return new Finger { Index = t.fingerId, Position = t.position };
	}
}

/// <summary>Base of the per-finger events; Position is in screen pixels.</summary>
public class FingerEvent
{
	public FingerGestures.Finger Finger;
	public Vector2 Position;
	public GameObject Selection;
}

public class FingerDownEvent : FingerEvent { }

public class FingerUpEvent : FingerEvent { }

public class FingerMotionEvent : FingerEvent
{
	public FingerMotionPhase Phase;
}

public class FingerHoverEvent : FingerEvent
{
	public FingerHoverPhase Phase;
}

public class TapGesture
{
	public Vector2 Position;
	public GameObject Selection;
	public int Taps;
	public FingerGestures.Finger Finger;
}

public class DragGesture
{
	public Vector2 Position;
	public Vector2 DeltaMove;
	public ContinuousGesturePhase Phase;
	public GameObject Selection;
	public FingerGestures.Finger Finger;
}

/// <summary>Raises OnFingerDown for each touch that begins.</summary>
public class FingerDownDetector : MonoBehaviour
{
	public event Action<FingerDownEvent> OnFingerDown;

	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			if (t.phase == TouchPhase.Began && OnFingerDown != null)
				OnFingerDown(new FingerDownEvent { Finger = FingerGestures.MakeFinger(t), Position = t.position });
		}
	}
}

/// <summary>Raises OnFingerUp for each touch that ends or is cancelled.</summary>
public class FingerUpDetector : MonoBehaviour
{
	public event Action<FingerUpEvent> OnFingerUp;

	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			if ((t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) && OnFingerUp != null)
				OnFingerUp(new FingerUpEvent { Finger = FingerGestures.MakeFinger(t), Position = t.position });
		}
	}
}

/// <summary>Raises OnFingerMove for each moved touch: Started on its first move after going down, then Updated.</summary>
public class FingerMotionDetector : MonoBehaviour
{
	public event Action<FingerMotionEvent> OnFingerMove;

	readonly HashSet<int> moving = new HashSet<int>();

	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
				moving.Remove(t.fingerId);
			else if (t.phase == TouchPhase.Moved)
			{
				FingerMotionPhase phase = moving.Add(t.fingerId) ? FingerMotionPhase.Started : FingerMotionPhase.Updated;
				if (OnFingerMove != null)
					OnFingerMove(new FingerMotionEvent { Finger = FingerGestures.MakeFinger(t), Position = t.position, Phase = phase });
			}
		}
	}
}

/// <summary>
/// Tracks the object under each finger (picked with Raycaster on Began/Moved). When it changes, raises Exit for the
/// old one and Enter for the new one; when the finger lifts, raises Exit for the current one.
/// </summary>
public class FingerHoverDetector : MonoBehaviour
{
	public Func<Vector2, GameObject> Raycaster;
	public event Action<FingerHoverEvent> OnFingerHover;

	readonly Dictionary<int, GameObject> hovered = new Dictionary<int, GameObject>();

	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			GameObject current;
			hovered.TryGetValue(t.fingerId, out current);
			if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved)
			{
				GameObject picked = Raycaster != null ? Raycaster(t.position) : null;
				if (picked == current)
					continue;
				if (current != null)
					Raise(t, FingerHoverPhase.Exit, current);
				if (picked != null)
					Raise(t, FingerHoverPhase.Enter, picked);
				hovered[t.fingerId] = picked;
			}
			else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
			{
				hovered.Remove(t.fingerId);
				if (current != null)
					Raise(t, FingerHoverPhase.Exit, current);
			}
		}
	}

	void Raise(Touch t, FingerHoverPhase phase, GameObject selection)
	{
		if (OnFingerHover != null)
			OnFingerHover(new FingerHoverEvent { Finger = FingerGestures.MakeFinger(t), Position = t.position, Phase = phase, Selection = selection });
	}
}

/// <summary>Raises OnTap when a finger lifts less than MaxDuration seconds after going down, having moved less than MaxDistance pixels.</summary>
public class TapRecognizer : MonoBehaviour
{
	public const float MaxDuration = 0.5f;
	public const float MaxDistance = 50f;

	public event Action<TapGesture> OnTap;

	readonly Dictionary<int, float> downTime = new Dictionary<int, float>();
	readonly Dictionary<int, Vector2> downPosition = new Dictionary<int, Vector2>();

	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			if (t.phase == TouchPhase.Began)
			{
				downTime[t.fingerId] = Time.time;
				downPosition[t.fingerId] = t.position;
			}
			else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
			{
				float start;
				Vector2 from;
				bool wasDown = downTime.TryGetValue(t.fingerId, out start) & downPosition.TryGetValue(t.fingerId, out from);
				downTime.Remove(t.fingerId);
				downPosition.Remove(t.fingerId);
				if (t.phase == TouchPhase.Ended && wasDown && Time.time - start < MaxDuration
					&& Vector2.Distance(from, t.position) < MaxDistance && OnTap != null)
					OnTap(new TapGesture { Position = t.position, Taps = 1, Finger = FingerGestures.MakeFinger(t) });
			}
		}
	}
}

/// <summary>Raises OnDrag (Started, Updated, Ended) for a finger that moves after going down; DeltaMove is the move since the last event.</summary>
public class DragRecognizer : MonoBehaviour
{
	public event Action<DragGesture> OnDrag;

	readonly Dictionary<int, Vector2> last = new Dictionary<int, Vector2>();
	readonly HashSet<int> dragging = new HashSet<int>();

	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			Vector2 previous;
			bool known = last.TryGetValue(t.fingerId, out previous);
			if (t.phase == TouchPhase.Began)
			{
				last[t.fingerId] = t.position;
				dragging.Remove(t.fingerId);
			}
			else if (t.phase == TouchPhase.Moved && known)
			{
				last[t.fingerId] = t.position;
				Raise(t, dragging.Add(t.fingerId) ? ContinuousGesturePhase.Started : ContinuousGesturePhase.Updated, t.position - previous);
			}
			else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
			{
				last.Remove(t.fingerId);
				if (dragging.Remove(t.fingerId))
					Raise(t, ContinuousGesturePhase.Ended, known ? t.position - previous : Vector2.zero);
			}
		}
	}

	void Raise(Touch t, ContinuousGesturePhase phase, Vector2 delta)
	{
		if (OnDrag != null)
			OnDrag(new DragGesture { Position = t.position, DeltaMove = delta, Phase = phase, Finger = FingerGestures.MakeFinger(t) });
	}
}
