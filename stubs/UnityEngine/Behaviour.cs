// Stand-in for the Unity engine: behaviours, coroutines and message dispatch by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		/// <summary>Runs the routine at once up to its first yield, then resumes it each frame as its yields allow.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		/// <summary>Starts the IEnumerator method of that name (any access level), passing value when the method takes one argument.</summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value?.GetType());
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!(Messages.Invoke(this, m, value) is IEnumerator routine)) return null;
			return Coroutine.Start(this, routine, methodName);
		}

		/// <summary>Stops every coroutine this behaviour started by that method name.</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in routines.ToArray()) if (c.methodName == methodName) c.Stop();
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in routines.ToArray()) if (ReferenceEquals(c.routine, routine)) c.Stop();
		}
		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && ReferenceEquals(routine.owner, this)) routine.Stop();
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in routines.ToArray()) c.Stop();
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>Resumes on the next frame (no separate physics step here).</summary>
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	/// <summary>A running routine. Nested IEnumerators run inside it; yielding another Coroutine waits for it to finish.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string methodName;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		readonly List<Coroutine> waiters = new List<Coroutine>();
		internal bool done;
		int resumeFrame;
		double resumeAt;
		bool endOfFrame;
		Coroutine waitingFor;

		Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (owner.destroyed || owner.gameObject is null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine, methodName);
			owner.routines.Add(c);
			EngineHost.coroutines.Add(c);
			c.Step();
			return c;
		}

		/// <summary>Ready to resume in the frame phase (or in the end-of-frame phase).</summary>
		internal bool Ready(bool endOfFramePhase)
		{
			if (done || waitingFor != null || endOfFrame != endOfFramePhase) return false;
			return endOfFramePhase || (Time.frameCount >= resumeFrame && EngineHost.now >= resumeAt - 1e-7);
		}

		internal void Step()
		{
			waitingFor = null;
			endOfFrame = false;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(); return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Finish(); return; }
					continue;
				}
				object y = top.Current;
				resumeFrame = Time.frameCount + 1;
				resumeAt = 0;
				switch (y)
				{
					case WaitForSeconds w:
						resumeAt = EngineHost.now + w.seconds;
						return;
					case WaitForEndOfFrame _:
						endOfFrame = true;
						return;
					case Coroutine c:
						if (c.done) continue;
						waitingFor = c;
						c.waiters.Add(this);
						return;
					case IEnumerator nested:
						stack.Push(nested);
						continue;
					default:
						return; // null, numbers and anything else: next frame
				}
			}
		}

		/// <summary>Ends normally: coroutines waiting for this one resume at once.</summary>
		void Finish()
		{
			Stop();
			foreach (Coroutine w in waiters.ToArray()) if (!w.done && ReferenceEquals(w.waitingFor, this)) w.Step();
			waiters.Clear();
		}

		internal void Stop()
		{
			done = true;
			owner.routines.Remove(this);
		}
	}

	/// <summary>Finds and calls script methods by name, like Unity's messages.</summary>
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string, Type), MethodInfo> cache = new Dictionary<(Type, string, Type), MethodInfo>();

		/// <summary>
		/// The most derived method of that name (any access level) taking one argument of argType, else taking none.
		/// Invoking the found method dispatches virtually.
		/// </summary>
		internal static MethodInfo Find(Type type, string name, Type argType)
		{
			var key = (type, name, argType);
			if (cache.TryGetValue(key, out MethodInfo found)) return found;
			if (argType != null) found = Search(type, name, argType);
			found ??= Search(type, name, null);
			cache[key] = found;
			return found;
		}

		static MethodInfo Search(Type type, string name, Type argType)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsAbstract || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (argType == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType)) return m;
				}
			return null;
		}

		/// <summary>Calls the method; an exception it throws is logged and null returned.</summary>
		internal static object Invoke(MonoBehaviour target, MethodInfo m, object arg)
		{
			try { return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		/// <summary>Sends a parameterless message; returns what the method returned.</summary>
		internal static object Send(MonoBehaviour target, string name)
		{
			MethodInfo m = Find(target.GetType(), name, null);
			return m == null ? null : Invoke(target, m, null);
		}
	}
}
