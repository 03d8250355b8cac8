// Plain stand-in of the engine's immediate-mode GUI (see Object.cs): nothing is drawn; each call
// is recorded in EngineHost.drawn, and Button answers the click that EngineHost queued.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseUp, KeyDown, KeyUp, Repaint, Used }

	public class Event
	{
		public static Event current;
		public EventType type;
		public KeyCode keyCode;
		public Vector2 mousePosition;
		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
	}

	public static class GUI
	{
		private static Vector2 offset;
		private static Stack<Vector2> offsets = new Stack<Vector2>();

		private static Rect Record(string kind, Rect position, string text)
		{
			Rect screen = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
			EngineHost.drawn.Add(new EngineHost.GuiItem { kind = kind, rect = screen, text = text });
			return screen;
		}

		public static bool Button(Rect position, string text)
		{
			Rect screen = Record("Button", position, text);
			Event e = Event.current;
			if (e == null || e.type != EventType.MouseUp || !screen.Contains(e.mousePosition)) return false;
			e.type = EventType.Used;
			return true;
		}
		public static void Label(Rect position, string text) { Record("Label", position, text); }
		public static void Box(Rect position, string text) { Record("Box", position, text); }

		public static void BeginGroup(Rect position)
		{
			offsets.Push(offset);
			offset = offset + new Vector2(position.x, position.y);
		}
		public static void EndGroup() { offset = offsets.Pop(); }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			offsets.Push(offset);
			offset = offset + new Vector2(position.x, position.y) - scrollPosition;
			return scrollPosition;
		}
		public static void EndScrollView() { offset = offsets.Pop(); }

		internal static void Reset() { offset = Vector2.zero; offsets.Clear(); }
	}
}
