// Stand-in for the Unity engine: immediate-mode GUI. Nothing is drawn; controls answer from the host's feed.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class RectOffset
	{
		public int left { get; set; }
		public int right { get; set; }
		public int top { get; set; }
		public int bottom { get; set; }

		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}

	public class GUIStyle
	{
		public string name { get; set; } = "";
		public RectOffset padding { get; set; } = new RectOffset();
		public RectOffset margin { get; set; } = new RectOffset();
		public TextAnchor alignment { get; set; }
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			name = other.name;
			padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
			margin = new RectOffset(other.margin.left, other.margin.right, other.margin.top, other.margin.bottom);
			alignment = other.alignment;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
		}
	}

	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		/// <summary>The style of that name (created blank on first use).</summary>
		public GUIStyle GetStyle(string styleName)
		{
			if (!styles.TryGetValue(styleName, out GUIStyle style)) styles[styleName] = style = new GUIStyle { name = styleName };
			return style;
		}
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	/// <summary>
	/// The host's feed (EngineHost.GuiClick/GuiType/GuiToggle) is taken at the start of each OnGUI pass and whatever no
	/// control used is dropped at its end.
	/// </summary>
	public static class GUI
	{
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin currentSkin;
		internal static readonly List<string> clicks = new List<string>(), toggles = new List<string>();
		internal static readonly Queue<string> typed = new Queue<string>();
		static readonly List<string> passClicks = new List<string>(), passToggles = new List<string>();
		static readonly Queue<string> passTyped = new Queue<string>();

		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		/// <summary>Setting null restores the default skin, like Unity.</summary>
		public static GUISkin skin
		{
			get { return currentSkin ?? defaultSkin; }
			set { currentSkin = value; }
		}

		public static void Box(Rect position, string text) => EngineHost.guiLabels.Add(text);
		public static void Label(Rect position, string text) => EngineHost.guiLabels.Add(text);
		public static bool Button(Rect position, string text) => Clicked(text);

		internal static bool Clicked(string text)
		{
			EngineHost.guiLabels.Add(text);
			return passClicks.Remove(text);
		}

		/// <summary>The field's text is seen as "[text]".</summary>
		internal static string Typed(string text)
		{
			string result = passTyped.Count > 0 ? passTyped.Dequeue() : text;
			EngineHost.guiLabels.Add("[" + result + "]");
			return result;
		}

		/// <summary>A toggle is seen as its label and state, "text [x]" or "text [ ]".</summary>
		internal static bool Toggled(bool value, string text)
		{
			bool result = passToggles.Remove(text) ? !value : value;
			EngineHost.guiLabels.Add(text + (result ? " [x]" : " [ ]"));
			return result;
		}

		internal static void BeginPass()
		{
			EngineHost.guiLabels.Clear();
			passClicks.AddRange(clicks);
			clicks.Clear();
			passToggles.AddRange(toggles);
			toggles.Clear();
			while (typed.Count > 0) passTyped.Enqueue(typed.Dequeue());
			matrix = Matrix4x4.identity;
		}

		internal static void EndPass()
		{
			passClicks.Clear();
			passToggles.Clear();
			passTyped.Clear();
		}

		internal static void ClearFeed()
		{
			EndPass();
			clicks.Clear();
			toggles.Clear();
			typed.Clear();
			currentSkin = null;
			matrix = Matrix4x4.identity;
		}
	}

	/// <summary>Automatic layout: groups only nest, sizes are ignored.</summary>
	public static class GUILayout
	{
		static readonly GUILayoutOption option = new GUILayoutOption();

		public static GUILayoutOption Width(float width) => option;
		public static GUILayoutOption Height(float height) => option;

		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }

		public static void Label(string text, params GUILayoutOption[] options) => EngineHost.guiLabels.Add(text);
		/// <summary>True once after the host clicked a button with this text.</summary>
		public static bool Button(string text, params GUILayoutOption[] options) => GUI.Clicked(text);
		/// <summary>The text the host typed for this pass, else the text given.</summary>
		public static string TextField(string text, params GUILayoutOption[] options) => GUI.Typed(text);
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Typed(text);
		/// <summary>Flipped once after the host toggled this label.</summary>
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => GUI.Toggled(value, text);
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Toggled(value, text);
	}
}
