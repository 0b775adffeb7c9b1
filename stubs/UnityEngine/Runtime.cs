// Stand-in for the Unity engine (UnityEngine), not Unity itself: no renderer, no physics and no audio
// output. It holds only the members that the game's scripts call, with the behaviour they rely on.
// This file: time, the application, the screen, saved preferences, logging and input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static string persistentDataPath { get; internal set; }
		public static int targetFrameRate;
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		// As in Unity, the level is built at the end of the frame, not at the call.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Screen
	{
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	// Kept in a file under persistentDataPath, so a new run remembers what the last one saved.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = File.Exists(loadedFrom)
						? File.ReadAllLines(loadedFrom).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
						: new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static int GetInt(string key) { int value; Values.TryGetValue(key, out value); return value; }
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		static void Save()
		{
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Log.Add(message.ToString());
			if (Host.Echo) Console.WriteLine(message);
		}
	}

	public enum KeyCode { Mouse0 }

	public static class Input
	{
		internal static bool down, up;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return down; }
		public static bool GetKeyUp(KeyCode key) { return up; }
	}

	public static class GUI
	{
		internal static string clicked;
		public static bool Button(Rect position, string text) { return text == clicked; }
	}
}
