// Replacement for the PreviewLabs PlayerPrefs plug-in: a typed key/value store kept in memory, written to
// <Application.persistentDataPath>/prefs.json on Flush and read back from there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		public const string FileName = "prefs.json";

		// Values are int, float, bool or string.
		static Dictionary<string, object> store;
		// The save folder the store was loaded from; a different persistentDataPath triggers a reload.
		static string loadedFrom;

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static bool GetBool(string key, bool defaultValue = false) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

		public static void SetInt(string key, int value) { Store[key] = value; }
		public static void SetFloat(string key, float value) { Store[key] = value; }
		public static void SetBool(string key, bool value) { Store[key] = value; }
		public static void SetString(string key, string value) { Store[key] = value ?? ""; }

		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void DeleteKey(string key) { Store.Remove(key); }
		public static void DeleteAll() { Store.Clear(); }

		/// <summary>Writes the store to prefs.json in the save folder (memory only when no folder is set).</summary>
		public static void Flush()
		{
			Dictionary<string, object> values = Store;
			if (string.IsNullOrEmpty(loadedFrom))
				return;
			Directory.CreateDirectory(loadedFrom);
			using (var stream = new MemoryStream())
			{
				using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					w.WriteStartObject();
					foreach (KeyValuePair<string, object> kv in values)
					{
						w.WriteStartObject(kv.Key);
						switch (kv.Value)
						{
							case int i: w.WriteString("type", "int"); w.WriteNumber("value", i); break;
							case float f: w.WriteString("type", "float"); w.WriteNumber("value", f); break;
							case bool b: w.WriteString("type", "bool"); w.WriteBoolean("value", b); break;
							default: w.WriteString("type", "string"); w.WriteString("value", (string)kv.Value); break;
						}
						w.WriteEndObject();
					}
					w.WriteEndObject();
				}
				File.WriteAllBytes(Path.Combine(loadedFrom, FileName), stream.ToArray());
			}
		}

		/// <summary>Drops the values in memory and reads prefs.json from the current save folder.</summary>
		public static void Reload()
		{
			string dir = UnityEngine.Application.persistentDataPath;
			store = new Dictionary<string, object>();
			loadedFrom = dir;
			if (string.IsNullOrEmpty(dir))
				return;
			string path = Path.Combine(dir, FileName);
			if (!File.Exists(path))
				return;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
				{
					foreach (JsonProperty p in doc.RootElement.EnumerateObject())
					{
						JsonElement v = p.Value.GetProperty("value");
						switch (p.Value.GetProperty("type").GetString())
						{
							case "int": store[p.Name] = v.GetInt32(); break;
							case "float": store[p.Name] = v.GetSingle(); break;
							case "bool": store[p.Name] = v.GetBoolean(); break;
							default: store[p.Name] = v.GetString() ?? ""; break;
						}
					}
				}
			}
			catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is KeyNotFoundException || e is FormatException || e is IOException)
			{
				UnityEngine.Debug.LogWarning("PreviewLabs.PlayerPrefs: cannot read " + path + " (" + e.Message + "); starting empty");
				store.Clear();
			}
		}

		static Dictionary<string, object> Store
		{
			get
			{
				if (store == null || UnityEngine.Application.persistentDataPath != loadedFrom)
					Reload();
				return store;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			if (Store.TryGetValue(key, out value) && value is T)
				return (T)value;
			return defaultValue;
		}
	}
}
