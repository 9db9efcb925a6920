// Stand-in for the Unity 3 engine's immediate-mode GUI: events, controls, groups and scroll views.
// Controls drawn during Repaint are recorded as the screen (Engine.Screen).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown, MouseUp, KeyDown, KeyUp, Repaint, Layout, Used }

	public class Event
	{
		public EventType type;
		public KeyCode keyCode;
		public char character;
		public Vector2 mousePosition;
		public static Event current = new Event { type = EventType.Repaint };
		public void Use() => type = EventType.Used;
	}

	public class GUIStyle
	{
		public string name;
		public static implicit operator GUIStyle(string name) => new GUIStyle { name = name };
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		private static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		private static Vector2 offset;
		private static string nextControlName;
		private static string focused;

		// Each script's OnGUI starts from the default state.
		internal static void BeginCall()
		{
			skin = null;
			color = backgroundColor = Color.white;
			offsets.Clear();
			offset = Vector2.zero;
		}

		private static Rect Abs(Rect r) => new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
		private static string Name(Texture t) => t == null ? "" : "[" + t.name + "]";

		private static void Record(string kind, string text, Rect r)
		{
			if (Event.current.type == EventType.Repaint)
				Engine.Screen.Add(new Engine.Drawn { Kind = kind, Text = text ?? "", Rect = Abs(r), Color = color });
		}

		private static bool ClickedIn(Rect r)
		{
			Event e = Event.current;
			if (e.type != EventType.MouseUp || !Abs(r).Contains(e.mousePosition)) return false;
			e.Use();
			return true;
		}

		public static void Label(Rect r, string text) => Record("Label", text, r);
		/// <summary>
		/// The style is ignored here, so a styled control draws and records like a plain one; Unity
		/// draws it with the given style.
		/// </summary>
		public static void Label(Rect r, string text, GUIStyle style) => Label(r, text);
		public static void Label(Rect r, Texture image) => Record("Label", Name(image), r);
		public static void Label(Rect r, Texture image, GUIStyle style) => Label(r, image);

		public static void Box(Rect r, string text) => Record("Box", text, r);
		public static void Box(Rect r, string text, GUIStyle style) => Box(r, text);

		public static bool Button(Rect r, string text) { Record("Button", text, r); return ClickedIn(r); }
		public static bool Button(Rect r, string text, GUIStyle style) => Button(r, text);
		public static bool Button(Rect r, Texture image, GUIStyle style) { Record("Button", Name(image), r); return ClickedIn(r); }

		public static bool Toggle(Rect r, bool value, string text)
		{
			if (ClickedIn(r)) value = !value;
			Record("Toggle", text + (value ? " [on]" : " [off]"), r);
			return value;
		}

		public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount, GUIStyle style)
		{
			int rows = (texts.Length + xCount - 1) / xCount;
			float w = r.width / xCount, h = r.height / rows;
			Rect Cell(int i) => new Rect(r.x + i % xCount * w, r.y + i / xCount * h, w, h);
			for (int i = 0; i < texts.Length; i++)
				if (ClickedIn(Cell(i))) selected = i;
			for (int i = 0; i < texts.Length; i++)
				Record("Toggle", texts[i] + (i == selected ? " [on]" : " [off]"), Cell(i));
			return selected;
		}

		/// <summary>
		/// Nothing is recorded, and the value jumps only on a mouse-up inside the bar, with no
		/// dragging as in Unity.
		/// </summary>
		public static float HorizontalSlider(Rect r, float value, float left, float right)
		{
			Event e = Event.current;
			if (e.type == EventType.MouseUp && Abs(r).Contains(e.mousePosition))
			{
				value = left + (e.mousePosition.x - Abs(r).x) / r.width * (right - left);
				e.Use();
			}
			return value;
		}

		/// <summary>
		/// Never changes the value; Unity's scrollbar moves it when dragged or clicked.
		/// </summary>
		public static float HorizontalScrollbar(Rect r, float value, float size, float left, float right)
		{
			Record("Scrollbar", size.ToString("0.###"), r);
			return value;
		}

		public static void SetNextControlName(string name) => nextControlName = name;
		public static void FocusControl(string name) => focused = name;

		// Takes typed characters while it has the keyboard focus; Backspace deletes, maxLength holds.
		public static string TextField(Rect r, string text, int maxLength)
		{
			string name = nextControlName;
			nextControlName = null;
			Event e = Event.current;
			if (name != null && name == focused && e.type == EventType.KeyDown)
			{
				if (e.keyCode == KeyCode.Backspace)
				{
					if (text.Length > 0) text = text.Substring(0, text.Length - 1);
					e.Use();
				}
				else if (e.character >= ' ')
				{
					if (text.Length < maxLength) text += e.character;
					e.Use();
				}
			}
			Record("TextField", text, r);
			return text;
		}

		public static void BeginGroup(Rect r)
		{
			offsets.Push(offset);
			offset = new Vector2(offset.x + r.x, offset.y + r.y);
		}
		public static void EndGroup() => offset = offsets.Pop();

		/// <summary>
		/// Neither clips the content nor changes the scroll position, both of which Unity's scroll
		/// view does.
		/// </summary>
		public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view)
		{
			offsets.Push(offset);
			offset = new Vector2(offset.x + r.x - scroll.x, offset.y + r.y - scroll.y);
			return scroll;
		}
		public static void EndScrollView() => offset = offsets.Pop();
	}
}
