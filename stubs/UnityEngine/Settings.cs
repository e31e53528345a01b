// Stand-in for Unity (UnityEngine): time, preferences, screen, input, platform and the log.
// A host sets the screen, input and platform; EngineLoop advances the time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static float GetFloat(string key) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	/// <summary>Keys by name ("Space", "W", "Mouse0"); a press or release is seen in the frame it happens.</summary>
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), up = new HashSet<string>();
		public static Vector3 mousePosition { get; set; }

		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKeyUp(string name) { return up.Contains(name); }

		public static void PressKey(string name) { held.Add(name); }
		public static void ReleaseKey(string name) { if (held.Remove(name)) up.Add(name); }

		internal static void EndFrame() { up.Clear(); }
		internal static void Reset() { held.Clear(); EndFrame(); mousePosition = new Vector3(); }
	}

	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		LinuxPlayer = 13,
	}

	public static class Application
	{
		// The editor these scripts were written for.
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects { get; set; } = true;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}
}
