// Stands in for the Unity engine: the device and its services as the game's scripts use them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxEditor, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxEditor;

		public static bool isEditor { get { return platform == RuntimePlatform.LinuxEditor; } }

		// There is no browser: the address is printed.
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) { int v; ints.TryGetValue(key, out v); return v; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		// Nothing draws: there is no renderer.
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
	}
}
