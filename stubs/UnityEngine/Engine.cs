// Plain stand-in of the engine's static services (see Object.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return EngineHost.time; } }
		public static float deltaTime { get { return EngineHost.deltaTime; } }
		public static float realtimeSinceStartup { get { return EngineHost.time; } }
	}

	public static class Screen
	{
		public static int width { get { return EngineHost.screenWidth; } }
		public static int height { get { return EngineHost.screenHeight; } }
		public static bool lockCursor;
	}

	// Levels go to the scene builder that the host registered; addresses and quitting are only
	// logged and recorded.
	public static class Application
	{
		public static bool isEditor { get { return EngineHost.isEditor; } }
		public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }
		public static void LoadLevelAdditive(int index) { EngineHost.LoadLevel("" + index); }
		public static void LoadLevelAdditive(string name) { EngineHost.LoadLevel(name); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); EngineHost.openedUrls.Add(url); }
		public static void Quit() { Debug.Log("Application.Quit"); EngineHost.quitCount++; }
	}

	// In memory only.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values = new Dictionary<string, string>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static string GetString(string key) { string value; return values.TryGetValue(key, out value) ? value : string.Empty; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Print("", message); }
		public static void LogWarning(object message) { EngineHost.Print("Warning: ", message); }
		public static void LogError(object message) { EngineHost.Print("Error: ", message); }
	}
}
