// Stand-in for the Unity engine: immediate-mode GUI. Controls answer this pass's click and note what
// was drawn, so the host can print the screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FontStyle { Normal, Bold }

	public enum TextAnchor { MiddleCenter }

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Vector2 pixelOffset;
	}

	public static class GUI
	{
		public static GUISkin skin;
		// The controls of the last pass: kind, place, text or texture, style and its background.
		public static readonly List<string> Drawn = new List<string>();
		static Vector2? click;

		internal static void Begin(Vector2? at)
		{
			click = at;
			Drawn.Clear();
		}

		static void Note(string kind, Rect rect, string content, GUIStyle style) =>
			Drawn.Add($"{kind} {rect} \"{content}\"" + (style == null ? "" : $" style={style.name}") + (style?.normal.background ? " bg=" + style.normal.background.name : ""));

		public static void Label(Rect position, string text, GUIStyle style) => Note("Label", position, text, style);

		public static void Box(Rect position, string text, GUIStyle style) => Note("Box", position, text, style);

		public static void DrawTexture(Rect position, Texture image) => Note("Texture", position, image?.name, null);

		public static bool Button(Rect position, Texture image, GUIStyle style) => Press("Button", position, image?.name, style);

		public static bool Button(Rect position, string text, GUIStyle style) => Press("Button", position, text, style);

		// A button that takes the click uses it up, so no control drawn after it sees it.
		static bool Press(string kind, Rect position, string content, GUIStyle style)
		{
			Note(kind, position, content, style);
			if (click is Vector2 at && position.Contains(at))
			{
				click = null;
				return true;
			}
			return false;
		}
	}
}
