// Stand-in for the Unity engine's runtime services (UnityEngine, 3.x API): time, input, the
// screen, scene loading and PlayerPrefs. A plain stand-in, not a rebuild: the host sets the input
// and runs the frames, and what the game asks of the phone is reported to the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
	}

	public enum KeyCode { UpArrow, LeftArrow, RightArrow }

	public struct Touch
	{
		public Vector2 position;
		public int tapCount;
	}

	// The host sets this state before each frame.
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool held, down, up;
		internal static List<Touch> touches = new List<Touch>();
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static int touchCount { get { return touches.Count; } }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	// Scenes load at the end of the frame, through the builders that the host registered.
	public static class Application
	{
		public static void LoadLevel(string name) { Host.loads.Add((name, false)); }
		public static void LoadLevelAdditive(string name) { Host.loads.Add((name, true)); }

		public static void Quit()
		{
			Host.Report("quit");
			Host.quit = true;
		}

		public static void OpenURL(string url) { Host.Report("open " + url); }
	}

	// Kept in memory; Save writes them to the host's file, from which they are read at start.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string path;

		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		// One line a key: kind, key and value, split by tabs.
		public static void Save()
		{
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values)
				lines.Add(kv.Value.GetType().Name + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(path, lines);
		}

		internal static void Load()
		{
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				values[p[1]] = p[0] == "Int32" ? int.Parse(p[2], CultureInfo.InvariantCulture)
					: p[0] == "Single" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
			}
		}
	}
}
