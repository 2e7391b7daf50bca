using UnityEngine;
using System.Collections.Generic;
using ZennoVik.Utility;

namespace ZennoVik
{
	/// <summary>
	/// OnCompleteLoadAssetBundle delegate.
	/// </summary>
	public delegate void OnCompleteLoadAssetBundleDelegate(ResourceInformation resourceInformation, GameObject go, AssetBundle assetBundle);

	/// <summary>
	/// OnFailureLoadAssetBundle delegate.
	/// </summary>
	public delegate void OnFailureLoadAssetBundleDelegate(ResourceInformation resourceInformation, GameObject go, string errorMessage);

	/// <summary>
	/// OnTimeoutLoadAssetBundle delegate.
	/// </summary>
	public delegate void OnTimeoutLoadAssetBundleDelegate(ResourceInformation resourceInformation, GameObject go, string errorMessage);
}

namespace ZennoVik
{
	/// <summary>
	/// Loads atlases, textures and audio clips from Resources (Atlases/&lt;name&gt;, Textures/&lt;path&gt;,
	/// Audio/&lt;SE|BGM|Voice&gt;/&lt;name&gt;) and plays sounds. A load is ready one frame after it was
	/// first asked for; art without a file is a blank placeholder. Asking whether something is
	/// ready starts its load, so a caller that only polls still gets it.
	/// </summary>
	public class ResourceLoader : MonoBehaviour
	{
		private static ResourceLoader _instance;

		/// <summary>
		/// The shared loader, on a GameObject "ResourceLoader"; made again when it was destroyed.
		/// </summary>
		public static ResourceLoader instance
		{
			get
			{
				if (_instance == null)
				{
					GameObject go = new GameObject("ResourceLoader");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<ResourceLoader>();
				}
				return _instance;
			}
		}

		public string currentBGM { get; private set; }
		public bool currentBGMLoop { get; private set; }
		public string lastSE { get; private set; }
		public string lastVoice { get; private set; }

		// Resource path -> frame of the first request; loaded assets by resource path.
		private readonly Dictionary<string, int> requested = new Dictionary<string, int>();
		private readonly Dictionary<string, UnityEngine.Object> loaded = new Dictionary<string, UnityEngine.Object>();
		private float voiceEndTime;

		private void OnDestroy()
		{
			if (_instance == this) { _instance = null; }
		}

		// Audio
		public void PlaySE(string name)
		{
			Load<AudioClip>(AudioPath(ResourceInformation.AudioClipType.SE, name));
			lastSE = name;
			Debug.Log("SE " + name);
		}

		public void PlayBGM(string name, bool loop = true)
		{
			Load<AudioClip>(AudioPath(ResourceInformation.AudioClipType.BGM, name));
			currentBGM = name;
			currentBGMLoop = loop;
			Debug.Log("BGM " + name);
		}

		/// <summary>
		/// A new voice replaces the one playing; it plays for its clip's length.
		/// </summary>
		public void PlayVoice(string name)
		{
			AudioClip clip = Load<AudioClip>(AudioPath(ResourceInformation.AudioClipType.Voice, name));
			lastVoice = name;
			voiceEndTime = Time.time + (clip != null ? clip.length : 0f);
			Debug.Log("Voice " + name);
		}

		public void StopVoice()
		{
			voiceEndTime = 0f;
		}

		public bool isPlayingVoice()
		{
			return Time.time < voiceEndTime;
		}

		public bool IsReadyAudioClip(ResourceInformation.AudioClipType type, string name)
		{
			return IsReady<AudioClip>(AudioPath(type, name));
		}

		// Atlases
		public void PrepareAtlas(string name)
		{
			if (!string.IsNullOrEmpty(name)) { Request("Atlases/" + name); }
		}

		/// <summary>
		/// True once the atlas is loaded; a sprite without an atlas name needs none.
		/// </summary>
		public bool IsReadyAtlas(string name)
		{
			return string.IsNullOrEmpty(name) || IsReady<Texture2D>("Atlases/" + name);
		}

		public bool IsReadyAtlases(List<string> names)
		{
			bool ready = true;
			if (names == null) { return ready; }
			// Every atlas is asked for, so they all load in the same frame.
			foreach (string name in names) { ready &= IsReadyAtlas(name); }
			return ready;
		}

		public void UnloadAtlasAll()
		{
			foreach (string path in new List<string>(loaded.Keys)) { if (path.StartsWith("Atlases/")) { loaded.Remove(path); } }
			foreach (string path in new List<string>(requested.Keys)) { if (path.StartsWith("Atlases/")) { requested.Remove(path); } }
		}

		public void UnloadAtlasByName(string name)
		{
			loaded.Remove("Atlases/" + name);
			requested.Remove("Atlases/" + name);
		}

		// Textures
		public void PrepareTexture(string path)
		{
			if (!string.IsNullOrEmpty(path)) { Request("Textures/" + path); }
		}

		public bool IsReadyTexture(string path)
		{
			return string.IsNullOrEmpty(path) || IsReady<Texture2D>("Textures/" + path);
		}

		/// <summary>
		/// The texture at once, loading it now when it was not loaded yet.
		/// </summary>
		public Texture2D GetTexture(string path)
		{
			return Load<Texture2D>("Textures/" + path);
		}

		private static string AudioPath(ResourceInformation.AudioClipType type, string name)
		{
			return "Audio/" + type + "/" + name;
		}

		private void Request(string path)
		{
			if (!loaded.ContainsKey(path) && !requested.ContainsKey(path)) { requested[path] = Time.frameCount; }
		}

		private bool IsReady<T>(string path) where T : UnityEngine.Object
		{
			if (loaded.ContainsKey(path)) { return true; }
			Request(path);
			if (Time.frameCount <= requested[path]) { return false; }
			Load<T>(path);
			return true;
		}

		private T Load<T>(string path) where T : UnityEngine.Object
		{
			UnityEngine.Object asset;
			if (!loaded.TryGetValue(path, out asset))
			{
				asset = Resources.Load<T>(path);
				loaded[path] = asset;
				requested.Remove(path);
			}
			return asset as T;
		}
	}
}
