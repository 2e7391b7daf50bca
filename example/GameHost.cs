using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host's part of the game: builds the objects the scene held, runs frames, and turns typed
/// commands into touches, keys and IMGUI input. The tests drive the game through this class too.
/// </summary>
public class GameHost
{
	public const int FramesAfterCommand = 3;

	readonly string saveFolder;
	readonly string apiBaseURL;
	readonly TextWriter output;

	public GameHost(string saveFolder, string apiBaseURL, TextWriter output)
	{
		this.saveFolder = saveFolder;
		this.apiBaseURL = string.IsNullOrEmpty(apiBaseURL) ? null : apiBaseURL;
		this.output = output;
	}

	public bool quit { get { return EngineHost.quitRequested; } }

	/// <summary>
	/// Builds the scene: the first root object "Root" with its camera and the two hidden planes,
	/// then Controller.Main.Root on it, and runs the first frame.
	/// </summary>
	public void Start()
	{
		EngineHost.Reset();
		Directory.CreateDirectory(saveFolder);
		Application.persistentDataPath = saveFolder;
		Application.internetReachability = apiBaseURL == null ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		ZennoVik.APIBase.baseURL = apiBaseURL;
		PreviewLabs.PlayerPrefs.Reload();

		GameObject root = new GameObject("Root");
		GameObject camera = new GameObject("Camera");
		camera.transform.parent = root.transform;
		camera.AddComponent<Camera>();
		foreach (string plane in new[] { "PlaneLeft", "PlaneRight" })
		{
			GameObject go = new GameObject(plane);
			go.transform.parent = root.transform;
			go.SetActive(false);
		}
		root.AddComponent<Controller.Main.Root>();
		Frames(1);
	}

	/// <summary>
	/// Runs one typed command, then a few frames; a command it can't carry out throws an
	/// ArgumentException before anything reaches the game.
	/// </summary>
	public void Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) { return; }
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "tap":
				float x, y;
				if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
					&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) { Tap(new Vector2(x, y)); }
				else { Tap(ScreenPointOf(rest)); }
				break;
			case "drag":
				float[] xy = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
				if (xy.Length == 4 && !xy.Any(float.IsNaN)) { Drag(new Vector2(xy[0], xy[1]), new Vector2(xy[2], xy[3])); }
				else if (words.Length == 3) { Drag(ScreenPointOf(words[1]), ScreenPointOf(words[2])); }
				else { throw new ArgumentException("drag needs two names or four numbers"); }
				break;
			case "key":
				if (words.Length > 1 && words[1] == "escape") { EngineHost.KeyUp(KeyCode.Escape); }
				break;
			case "click": EngineHost.GuiClick(rest); break;
			case "type": EngineHost.GuiType(rest); break;
			case "toggle": EngineHost.GuiToggle(rest); break;
			case "wait":
				float seconds;
				if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				{
					throw new ArgumentException("wait needs a number of seconds");
				}
				Wait(seconds);
				break;
			case "show": output.Write(Show()); break;
			case "pause": EngineHost.Pause(true); break;
			case "resume": EngineHost.Pause(false); break;
			case "quit": Application.Quit(); break;
			default: output.WriteLine("unknown command: " + words[0]); return;
		}
		Frames(FramesAfterCommand);
	}

	public void Tap(Vector2 screen)
	{
		EngineHost.Touch(0, screen, TouchPhase.Began);
		EngineHost.Touch(0, screen, TouchPhase.Ended);
		Frames(2);
	}

	public void Drag(Vector2 from, Vector2 to)
	{
		const int steps = 8;
		EngineHost.Touch(0, from, TouchPhase.Began);
		Frames(1);
		for (int i = 1; i <= steps; i++)
		{
			EngineHost.Touch(0, Vector2.Lerp(from, to, (float)i / steps), TouchPhase.Moved);
			Frames(1);
		}
		EngineHost.Touch(0, to, TouchPhase.Ended);
		Frames(1);
	}

	/// <summary>
	/// Advances game time; requests to the API are let finish within the frame that sent them.
	/// </summary>
	public void Wait(float seconds)
	{
		float end = Time.time + seconds;
		while (Time.time < end && !quit) { Frames(1); }
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count && !quit; i++)
		{
			EngineHost.RunFrame();
			for (int waited = 0; ZennoVik.HTTP.pendingRequests > 0 && waited < 500; waited++) { Thread.Sleep(10); }
		}
	}

	/// <summary>
	/// The centre of the collider of the object with that path or name, in screen pixels.
	/// </summary>
	public Vector2 ScreenPointOf(string nameOrPath)
	{
		GameObject go = Find(nameOrPath);
		if (go == null) { throw new ArgumentException("no active object " + nameOrPath); }
		Vector3 world = go.transform.position;
		BoxCollider2D box = go.GetComponent<BoxCollider2D>();
		if (box != null)
		{
			Vector3 scale = go.transform.lossyScale;
			world = new Vector3(world.x + box.offset.x * scale.x, world.y + box.offset.y * scale.y, world.z);
		}
		return GameObject.Find("Root/Camera").GetComponent<Camera>().WorldToScreenPoint(world);
	}

	/// <summary>
	/// GameObject.Find, where a segment NAME[n] after the first is the n-th active child of that
	/// name (from 1), as `show` writes a name that several siblings share.
	/// </summary>
	public static GameObject Find(string nameOrPath)
	{
		int bracket = nameOrPath.IndexOf('[');
		int cut = bracket < 0 ? -1 : nameOrPath.LastIndexOf('/', bracket);
		if (cut < 0) { return GameObject.Find(nameOrPath); }
		GameObject go = GameObject.Find(nameOrPath.Substring(0, cut));
		foreach (string segment in nameOrPath.Substring(cut + 1).Split('/'))
		{
			if (go == null) { return null; }
			int open = segment.IndexOf('[');
			string name = open < 0 ? segment : segment.Substring(0, open);
			int n = open < 0 ? 1 : int.Parse(segment.Substring(open + 1).TrimEnd(']'), CultureInfo.InvariantCulture);
			Transform found = null;
			foreach (Transform child in go.transform)
			{
				if (child.name == name && child.gameObject.activeInHierarchy && --n == 0) { found = child; break; }
			}
			go = found == null ? null : found.gameObject;
		}
		return go;
	}

	/// <summary>
	/// The renderer's stand-in: every active object that carries a framework component, with its
	/// path, position, widget content, rotation and alpha.
	/// </summary>
	public string Show()
	{
		StringBuilder text = new StringBuilder();
		foreach (GameObject go in EngineHost.AllGameObjects())
		{
			if (!go.activeInHierarchy) { continue; }
			ZennoVik.Component.Base component = go.GetComponent<ZennoVik.Component.Base>();
			if (component == null) { continue; }
			Vector3 p = go.transform.position;
			text.Append(PathOf(go.transform)).Append(string.Format(CultureInfo.InvariantCulture, " ({0:0},{1:0},{2:0})", p.x, p.y, p.z));
			UISprite sprite = go.GetComponent<UISprite>();
			UITexture texture = go.GetComponent<UITexture>();
			UILabel label = go.GetComponent<UILabel>();
			if (sprite != null) { text.Append(" sprite ").Append(sprite.atlasName).Append('/').Append(sprite.spriteName); }
			if (texture != null) { text.Append(" texture ").Append(string.IsNullOrEmpty(texture.textureName) && texture.mainTexture != null ? texture.mainTexture.name : texture.textureName); }
			if (label != null) { text.Append(" text \"").Append(label.text).Append('"'); }
			float rotation = go.transform.localEulerAngles.z;
			if (rotation != 0) { text.Append(string.Format(CultureInfo.InvariantCulture, " rotation {0:0}", rotation)); }
			if (go.GetComponent<BoxCollider2D>() != null) { text.Append(" tappable"); }
			text.Append(string.Format(CultureInfo.InvariantCulture, " alpha {0:0.##}", component.finalAlpha)).Append('\n');
		}
		if (EngineHost.guiLabels.Count > 0) { text.Append("GUI: ").Append(string.Join(" | ", EngineHost.guiLabels)).Append('\n'); }
		return text.ToString();
	}

	static string PathOf(Transform t)
	{
		if (t.parent == null) { return t.name; }
		int index = 0, count = 0;
		foreach (Transform sibling in t.parent)
		{
			if (sibling.name != t.name || !sibling.gameObject.activeInHierarchy) { continue; }
			count++;
			if (sibling == t) { index = count; }
		}
		return PathOf(t.parent) + "/" + t.name + (count > 1 ? "[" + index + "]" : "");
	}
}
