// Stand-in for the Unity engine: assets (Resources folder beside the program, blank placeholders), caching and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text ?? ""; }
		public string text { get; }
		public override string ToString() => text;
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Takes the size from a PNG or JPEG header (else keeps it); true for any non-empty data.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0) return false;
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = BigEndian(data, 16, 4);
				height = BigEndian(data, 20, 4);
			}
			else if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < data.Length && data[i] == 0xFF)
				{
					byte marker = data[i + 1];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						height = BigEndian(data, i + 5, 2);
						width = BigEndian(data, i + 7, 2);
						break;
					}
					i += 2 + BigEndian(data, i + 2, 2);
				}
			}
			return true;
		}

		static int BigEndian(byte[] d, int at, int count)
		{
			int v = 0;
			for (int k = 0; k < count; k++) v = (v << 8) | d[at + k];
			return v;
		}
	}

	public class AudioClip : Object
	{
		AudioClip() { }
		/// <summary>Seconds; 0 for a placeholder clip.</summary>
		public float length { get; internal set; }
	}

	public class AssetBundle : Object
	{
		AssetBundle() { }
	}

	public class Material : Object
	{
		Material() { }
		internal Material(string name) { this.name = name; }
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Both values are fixed, so an operation reads as finished at once, whereas Unity reports
		/// isDone false and a rising progress while the work is under way.
		/// </summary>
		public bool isDone => true;
		public float progress => 1f;
	}

	public static class Resources
	{
		/// <summary>
		/// Resources/&lt;path&gt;.json or .txt beside the program as a TextAsset (PNG/JPEG as a sized Texture2D);
		/// any other asset type as a blank placeholder named after the file; null when nothing fits.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (type.IsAssignableFrom(typeof(TextAsset)))
				foreach (string ext in new[] { ".json", ".txt", ".bytes" })
					if (File.Exists(file + ext)) return new TextAsset(File.ReadAllText(file + ext)) { name = name };
			if (type == typeof(Object) || type == typeof(TextAsset) || type == typeof(GameObject)
				|| typeof(Component).IsAssignableFrom(type) || !typeof(Object).IsAssignableFrom(type) || type.IsAbstract)
				return null;
			Object asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			if (asset is Texture2D texture)
				foreach (string ext in new[] { ".png", ".jpg", ".jpeg" })
					if (File.Exists(file + ext)) { texture.LoadImage(File.ReadAllBytes(file + ext)); break; }
			return asset;
		}

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
	}

	public static class Caching
	{
		/// <summary>
		/// Only logs and returns true, whereas Unity's CleanCache deletes the application's cached
		/// AssetBundle content.
		/// </summary>
		public static bool CleanCache() { Debug.Log("Caching CleanCache"); return true; }
	}

	/// <summary>Unity's own PlayerPrefs, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) => values[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) => values.Remove(key);
		public static void DeleteAll() => values.Clear();
		/// <summary>
		/// Does nothing because the values live only in memory, whereas Unity's Save writes the
		/// preferences to disk.
		/// </summary>
		public static void Save() { }
	}
}
