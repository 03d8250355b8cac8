// Plain stand-in of the engine's input (see Object.cs): it answers what EngineHost's host set.
using System.Collections.Generic;

namespace UnityEngine
{
	// The engine's numbers for the keys declared here.
	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, Space = 32,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static bool multiTouchEnabled = true;
		public static bool GetKey(string name) { return EngineHost.keys.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(EngineHost.KeyName(key)); }
		public static bool GetKeyDown(string name) { return EngineHost.keysDown.Contains(name); }
		public static bool GetMouseButtonDown(int button) { return EngineHost.keysDown.Contains("mouse " + button); }
		/// <summary>
		/// An axis that is not set gives 0 in this stub, unlike Unity, which throws.
		/// </summary>
		public static float GetAxis(string axisName) { float value; return EngineHost.axes.TryGetValue(axisName, out value) ? value : 0f; }
		public static bool GetButton(string buttonName) { return EngineHost.buttons.Contains(buttonName); }
		public static Vector3 mousePosition { get { return EngineHost.mousePosition; } }
		public static Vector3 acceleration { get { return EngineHost.acceleration; } }
		public static Touch[] touches { get { return EngineHost.touches.ToArray(); } }
		public static int touchCount { get { return EngineHost.touches.Count; } }
		public static Touch GetTouch(int index) { return EngineHost.touches[index]; }
	}
}
