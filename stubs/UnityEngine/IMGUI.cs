/*
 * Stand-in for the engine's immediate-mode GUI (GUILayout, GUI windows, styles, Rect and Screen).
 * The engine loop sends OnGUI to the active behaviours once a frame, after LateUpdate; nothing is
 * laid out or drawn. What is drawn is recorded instead: GUIState.Drawn holds, in order, the window
 * titles, label texts and button captions of the last OnGUI pass. Presses come from the input state:
 * the host or a test calls the stand-in-only GUIState.Click(caption), and in the next OnGUI pass the
 * first button drawn with that caption returns true, once.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Stand-in only: what the last OnGUI pass drew, and the button press queued for the next one.
	/// </summary>
	public static class GUIState
	{
		public static readonly List<string> Drawn = new List<string>();
		private static string pendingClick;
		private static string passClick;

		public static void Click(string caption) => pendingClick = caption;

		internal static void BeginPass()
		{
			Drawn.Clear();
			passClick = pendingClick;
			pendingClick = null;
		}

		internal static bool Pressed(string caption)
		{
			Drawn.Add(caption);
			if (caption != passClick)
				return false;
			passClick = null;
			return true;
		}

		internal static void Reset()
		{
			Drawn.Clear();
			pendingClick = passClick = null;
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) => GUIState.Drawn.Add(text);
		public static bool Button(string text, params GUILayoutOption[] options) => GUIState.Pressed(text);
		public static void Space(float pixels) { }

		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }

		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUIState.Drawn.Add(text);
			func(id);
			return screenRect;
		}

		public static GUILayoutOption Width(float width) => new GUILayoutOption();
		public static GUILayoutOption Height(float height) => new GUILayoutOption();
		public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption();
		public static GUILayoutOption ExpandHeight(bool expand) => new GUILayoutOption();
	}

	public class GUILayoutOption { }

	public class GUIStyle
	{
		public GUIStyle(string name) { this.name = name; }

		public string name { get; set; }
		public GUIStyleState active { get; set; } = new GUIStyleState();

		public static implicit operator GUIStyle(string name) => new GUIStyle(name);
	}

	public class GUIStyleState
	{
		public Texture2D background { get; set; }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>
	/// The stand-in's screen, of a fixed full-HD size.
	/// </summary>
	public static class Screen
	{
		public static int width => 1920;
		public static int height => 1080;
	}
}
