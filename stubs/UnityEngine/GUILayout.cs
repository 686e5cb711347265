// Stand-in for the Unity engine: immediate-mode GUI. Each frame's controls are recorded, and a control
// clicked by the Player or a test (GUILayout.Click) returns true in the next frame's OnGUI; if that frame
// does not draw it, the click is lost.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUILayoutOption { }

	public static class GUILayout
	{
		static List<string> building = new List<string>();
		static string pendingClick;

		/// <summary>The controls of the last frame, one line each, such as "[Button] Recipe".</summary>
		public static IReadOnlyList<string> Controls { get; private set; } = new List<string>();
		/// <summary>Clicks the control with this text in the next frame's OnGUI.</summary>
		public static void Click(string text) { pendingClick = text; }

		internal static void BeginFrame() { building = new List<string>(); }
		internal static void EndFrame() { Controls = building; pendingClick = null; }
		internal static void Reset() { building = new List<string>(); Controls = building; pendingClick = null; }

		static bool Clicked(string text)
		{
			if (pendingClick != text) return false;
			pendingClick = null;
			return true;
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			building.Add("[Button] " + text);
			return Clicked(text);
		}
		public static void Label(string text, params GUILayoutOption[] options) { building.Add("[Label] " + text); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			if (Clicked(text)) value = !value;
			building.Add("[Toggle " + (value ? "on" : "off") + "] " + text);
			return value;
		}
		public static int SelectionGrid(int selected, string[] texts, int xCount, string style)
		{
			for (int i = 0; i < texts.Length; i++) if (Clicked(texts[i])) selected = i;
			building.Add("[Grid] " + string.Join(" | ", texts.Select((t, i) => i == selected ? "*" + t : t)));
			return selected;
		}
		public static void BeginHorizontal(string style) { }
		public static void EndHorizontal() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}
}
