// Stand-in for the Unity engine: the player loop the host drives, simulated time, Application, Debug and the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>What the host program calls instead of the Unity player: set up, run frames, feed input.</summary>
	public static class EngineHost
	{
		/// <summary>Game time of one frame.</summary>
		public const float FrameTime = 1f / 60f;
		const double Epsilon = 1e-7;

		internal static double now, fixedNow;
		internal static int frame;
		internal static bool inFixedUpdate;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, double due)> pendingDestroys = new List<(Object, double)>();

		/// <summary>Set by Application.Quit().</summary>
		public static bool quitRequested { get; set; }

		/// <summary>Texts of the boxes, labels, buttons, text fields ("[text]") and toggles ("label [x]") seen in the last OnGUI pass.</summary>
		public static readonly List<string> guiLabels = new List<string>();

		/// <summary>Tears everything down at once (OnDestroy on live behaviours) and clears time, input, GUI feed, PlayerPrefs and the quit flag.</summary>
		public static void Reset()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.destroyed) continue;
				b.StopAllCoroutines();
				if (b.awoken) Messages.Send(b, "OnDestroy");
			}
			foreach (GameObject go in objects.ToArray())
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			foreach (MonoBehaviour b in behaviours) b.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			now = fixedNow = 0;
			frame = 0;
			inFixedUpdate = false;
			quitRequested = false;
			Application.lastOpenedURL = null;
			Input.Clear();
			GUI.ClearFeed();
			guiLabels.Clear();
			PlayerPrefs.DeleteAll();
		}

		/// <summary>
		/// One frame: input, Start, FixedUpdate steps, Update, coroutines, OnGUI, end-of-frame coroutines, pending destroys.
		/// </summary>
		public static void RunFrame()
		{
			frame++;
			now += FrameTime;
			Input.Deliver();
			RunStarts();
			while (fixedNow + Time.fixedDeltaTime <= now + Epsilon)
			{
				fixedNow += Time.fixedDeltaTime;
				inFixedUpdate = true;
				try { Broadcast("FixedUpdate"); }
				finally { inFixedUpdate = false; }
			}
			Broadcast("Update");
			coroutines.RemoveAll(c => c.done);
			foreach (Coroutine c in coroutines.ToArray()) if (c.Ready(false)) c.Step();
			GUI.BeginPass();
			Broadcast("OnGUI");
			GUI.EndPass();
			foreach (Coroutine c in coroutines.ToArray()) if (c.Ready(true)) c.Step();
			ProcessDestroys();
		}

		/// <summary>Runs frames until that much game time has passed.</summary>
		public static void RunFor(float seconds)
		{
			double end = now + seconds;
			while (now < end - Epsilon) RunFrame();
		}

		/// <summary>Queues a touch; each frame delivers at most one queued touch per finger.</summary>
		public static void Touch(int finger, Vector2 screenPosition, TouchPhase phase) => Input.Queue(finger, screenPosition, phase);

		/// <summary>Input.GetKeyUp(key) is true during the next frame only.</summary>
		public static void KeyUp(KeyCode key) => Input.QueueKeyUp(key);

		/// <summary>The next OnGUI pass: the button with this text returns true.</summary>
		public static void GuiClick(string text) => GUI.clicks.Add(text);
		/// <summary>The next OnGUI pass: a text field returns this text.</summary>
		public static void GuiType(string text) => GUI.typed.Enqueue(text);
		/// <summary>The next OnGUI pass: the toggle with this label flips.</summary>
		public static void GuiToggle(string text) => GUI.toggles.Add(text);

		/// <summary>Sends OnApplicationPause(paused) to the behaviours of active objects.</summary>
		public static void Pause(bool paused) => SendToAll("OnApplicationPause", paused);

		/// <summary>Live objects in creation order.</summary>
		public static IEnumerable<GameObject> AllGameObjects() => objects.Where(go => !go.destroyed).ToArray();

		internal static void SendToAll(string message, object arg)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.destroyed || !b.awoken || !b.gameObject.activeInHierarchy) continue;
				var m = Messages.Find(b.GetType(), message, arg?.GetType());
				if (m != null) Messages.Invoke(b, m, arg);
			}
		}

		static bool Runs(MonoBehaviour b) => !b.destroyed && b.started && b.enabled && b.gameObject.activeInHierarchy;

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) if (Runs(b)) Messages.Send(b, message);
		}

		/// <summary>Start for enabled, not yet started behaviours on active objects, until no new ones appear.</summary>
		static void RunStarts()
		{
			while (true)
			{
				var todo = behaviours.Where(b => !b.started && b.awoken && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy).ToArray();
				if (todo.Length == 0) return;
				foreach (MonoBehaviour b in todo)
				{
					if (b.started || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
					b.started = true;
					if (Messages.Send(b, "Start") is System.Collections.IEnumerator routine) Coroutine.Start(b, routine, "Start");
				}
			}
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Messages.Send(b, "Awake");
		}

		/// <summary>The object's activeInHierarchy flipped: Awake what became active, stop coroutines of what became inactive.</summary>
		internal static void ActiveChanged(GameObject go)
		{
			bool active = go.activeInHierarchy;
			foreach (Transform t in Subtree(go.transform))
			{
				if (t.owner.destroyed) continue;
				foreach (Component c in t.owner.components.ToArray())
				{
					if (!(c is MonoBehaviour b) || b.destroyed) continue;
					if (active && t.owner.activeInHierarchy) Awake(b);
					else if (!active) b.StopAllCoroutines();
				}
			}
		}

		static IEnumerable<Transform> Subtree(Transform root)
		{
			yield return root;
			foreach (Transform child in root.children.ToArray())
				foreach (Transform t in Subtree(child)) yield return t;
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (obj is null || obj.destroyed) return;
			pendingDestroys.Add((obj, now + Math.Max(0f, delay)));
		}

		static void ProcessDestroys()
		{
			while (true)
			{
				var due = pendingDestroys.Where(p => p.due <= now + Epsilon).Select(p => p.obj).ToArray();
				if (due.Length == 0) return;
				pendingDestroys.RemoveAll(p => p.due <= now + Epsilon);
				foreach (Object obj in due) DestroyNow(obj);
			}
		}

		/// <summary>
		/// Destroys at once: a GameObject with its children (OnDestroy first on every awoken behaviour, then all marked
		/// destroyed), or a single component.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
			if (obj is GameObject go)
			{
				Transform[] all = Subtree(go.transform).ToArray();
				foreach (Transform t in all)
					foreach (Component c in t.owner.components.ToArray())
						if (c is MonoBehaviour b && !b.destroyed)
						{
							b.StopAllCoroutines();
							if (b.awoken) Messages.Send(b, "OnDestroy");
						}
				go.transform.parentTransform?.children.Remove(go.transform);
				go.transform.parentTransform = null;
				foreach (Transform t in all)
				{
					GameObject o = t.owner;
					o.destroyed = true;
					foreach (Component c in o.components) Forget(c);
					objects.Remove(o);
				}
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b)
				{
					b.StopAllCoroutines();
					if (b.awoken) Messages.Send(b, "OnDestroy");
				}
				c.gameObject?.components.Remove(c);
				Forget(c);
			}
			else obj.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour b)
			{
				b.StopAllCoroutines();
				behaviours.Remove(b);
			}
		}
	}

	public static class Time
	{
		/// <summary>Game time at the start of this frame (the fixed step time inside FixedUpdate).</summary>
		public static float time => (float)(EngineHost.inFixedUpdate ? EngineHost.fixedNow : EngineHost.now);
		public static float deltaTime => EngineHost.inFixedUpdate ? fixedDeltaTime : EngineHost.frame == 0 ? 0f : EngineHost.FrameTime;
		public static float fixedDeltaTime => 0.02f;
		public static int frameCount => EngineHost.frame;
		/// <summary>Simulated, like everything else here.</summary>
		public static float realtimeSinceStartup => (float)EngineHost.now;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>Set by the host.</summary>
		public static string persistentDataPath { get; set; } = "";
		/// <summary>Set by the host; NotReachable by default.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;
		public static bool isEditor => false;
		/// <summary>The last URL passed to OpenURL.</summary>
		public static string lastOpenedURL;

		/// <summary>Sends OnApplicationQuit to the behaviours of active objects and sets EngineHost.quitRequested.</summary>
		public static void Quit()
		{
			EngineHost.quitRequested = true;
			EngineHost.SendToAll("OnApplicationQuit", null);
		}

		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Debug
	{
		/// <summary>Every logged line, after it is printed.</summary>
		public static event Action<string> onLog;

#if DEBUG
		public static bool isDebugBuild { get; set; } = true;
#else
		public static bool isDebugBuild { get; set; } = false;
#endif

		public static void Log(object message) => Write(Text(message));
		public static void LogWarning(object message) => Write("Warning: " + Text(message));
		public static void LogError(object message) => Write("Error: " + Text(message));
		public static void LogException(Exception exception) => Write("Exception: " + exception);

		static string Text(object message) => message == null ? "Null" : message.ToString();

		static void Write(string line)
		{
			Console.WriteLine(line);
			onLog?.Invoke(line);
		}
	}

	/// <summary>The fixed 2048 x 1536 screen.</summary>
	public static class Screen
	{
		public static int width => 2048;
		public static int height => 1536;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		/// <summary>Live objects without a parent, active or not, in creation order.</summary>
		public GameObject[] GetRootGameObjects() =>
			EngineHost.objects.Where(go => !go.destroyed && go.transform.parentTransform is null).ToArray();
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene();
	}
}
