// Stand-in for the Unity engine: immediate-mode GUI that records what it draws in Engine.Drawn
// for the host to print, the screen and the mouse cursor.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {

	public static class GUI {
		static GUISkin current, standard = new GUISkin();
		/// <summary>
		/// The open groups, as clipping rectangles in screen space.
		/// </summary>
		internal static readonly Stack<Rect> groups = new Stack<Rect>();
		public static Color color = Color.white;

		/// <summary>
		/// Null means the default skin.
		/// </summary>
		public static GUISkin skin {
			get { return current ?? standard; }
			set { current = value; }
		}

		public static void BeginGroup(Rect position) {
			groups.Push(Place(position));
		}

		public static void EndGroup() {
			groups.Pop();
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.ScaleToFit, bool alphaBlend = true) {
			Record("texture " + image.name, position);
		}

		public static void Label(Rect position, Texture image) {
			Record("texture " + image.name, position);
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			Record("label \"" + text + "\"", position);
		}

		public static void Box(Rect position, string text) {
			Record("box \"" + text + "\"", position);
		}

		/// <summary>
		/// True when this frame's click lies inside the button.
		/// </summary>
		public static bool Button(Rect position, string text) {
			Rect r = Record("button \"" + text + "\"", position);
			return Engine.Click && r.Contains(Input.mousePosition);
		}

		static Rect Record(string what, Rect position) {
			Rect r = Place(position);
			Engine.Drawn.Add(what + " " + r + (color.a < 1 ? " alpha " + color.a.ToString("0.00", CultureInfo.InvariantCulture) : ""));
			return r;
		}

		/// <summary>
		/// Offsets the rectangle by the innermost group and clips it to that group.
		/// </summary>
		static Rect Place(Rect r) {
			if (groups.Count == 0) return r;
			Rect g = groups.Peek();
			float x = Math.Max(g.x + r.x, g.x), y = Math.Max(g.y + r.y, g.y);
			float right = Math.Min(g.x + r.x + r.width, g.x + g.width), bottom = Math.Min(g.y + r.y + r.height, g.y + g.height);
			return new Rect(x, y, Math.Max(0, right - x), Math.Max(0, bottom - y));
		}
	}

	public class GUISkin {
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		/// <summary>
		/// One shared style per name.
		/// </summary>
		public GUIStyle GetStyle(string styleName) {
			if (!styles.ContainsKey(styleName)) styles[styleName] = new GUIStyle();
			return styles[styleName];
		}
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public Font font;
		public FontStyle fontStyle;
		public TextAnchor alignment;
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public static class Screen {
		public static int width = 1024, height = 768;
		public static ScreenOrientation orientation;
	}

	public static class Cursor {
		/// <summary>
		/// Prints the cursor texture's name when it changes.
		/// </summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) {
			if (texture.name != Engine.Cursor) Engine.Print("cursor " + texture.name);
			Engine.Cursor = texture.name;
		}
	}
}
