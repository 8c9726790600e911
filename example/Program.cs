// The start: does the engine's part. It boots GlobalStore, registers the scenes, runs frames of
// 0.02 s and plays the commands read from standard input, printing what the stand-ins report.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int prefs = Array.IndexOf(args, "--prefs");
		Boot(Array.IndexOf(args, "--lite") >= 0, prefs >= 0 && prefs + 1 < args.Length ? args[prefs + 1] : null, Console.WriteLine);
		string line;
		while (!Host.Quitted && (line = Console.ReadLine()) != null)
		{
			try { Run(line); }
			catch (ArgumentException e) { Console.WriteLine(e.Message); }
		}
		return 0;
	}

	// A new start: GlobalStore with DontDestroy, whose Awake loads Menu.
	public static void Boot(bool lite, string prefsFile, Action<string> report)
	{
		Host.Reset(prefsFile);
		Host.OnReport = report;
		Scenes.Register();
		GameObject store = new GameObject("GlobalStore");
		store.active = false;
		((DontDestroy)store.AddComponent(typeof(DontDestroy))).isLite = lite;
		store.SetActiveRecursively(true);
		Host.Frame();
	}

	// Runs one command a line, until the game quits.
	public static void Run(string commands)
	{
		foreach (string line in commands.Split('\n'))
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || Host.Quitted) continue;
			switch (w[0])
			{
				case "tap":
					Vector3 at = Point(w);
					Frame(true, true, false, at);
					Frame(false, false, true, at);
					Host.SetMouse(false, false, false, at);
					break;
				case "swipe":
					float way = Word(w, 1) == "left" ? -1 : Word(w, 1) == "right" ? 1 : throw new ArgumentException("swipe left or swipe right");
					Vector3 from = new Vector3(Screen.width / 2, Screen.height / 2, 0);
					Frame(true, true, false, from);
					for (int i = 1; i <= 5; i++) Frame(true, false, false, from + new Vector3(way * 20 * i, 0, 0));
					Frame(false, false, true, from + new Vector3(way * 100, 0, 0));
					Host.SetMouse(false, false, false, from);
					break;
				case "hold":
				case "release":
					Host.SetKey(Enum.TryParse(Word(w, 1), out KeyCode key) ? key : throw new ArgumentException("no key " + Word(w, 1)), w[0] == "hold");
					break;
				case "touch":
					Vector3 p = Point(w);
					Host.SetTouches(new Touch { position = new Vector2(p.x, p.y), tapCount = 1 });
					break;
				case "untouch":
					Host.SetTouches();
					break;
				case "tilt":
					Host.SetAcceleration(new Vector3(Number(w, 1), Number(w, 2), 0));
					break;
				case "wait":
					for (int i = (int)Math.Round(Number(w, 1) / Host.FrameTime); i > 0 && !Host.Quitted; i--) Host.Frame();
					break;
				case "show":
					Console.WriteLine("scene " + Host.Scene);
					foreach (GameObject go in Host.Objects)
						if (go.active && go.renderer && go.renderer.enabled && go.renderer.material.color.a > 0)
							Console.WriteLine("  " + go.name + " at " + Host.ScreenPoint(go));
					break;
				default:
					throw new ArgumentException("unknown command: " + line.Trim());
			}
		}
	}

	static void Frame(bool held, bool down, bool up, Vector3 at)
	{
		Host.SetMouse(held, down, up, at);
		Host.Frame();
	}

	static string Word(string[] w, int i) { return i < w.Length ? w[i] : ""; }

	static float Number(string[] w, int i)
	{
		return float.TryParse(Word(w, i), NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : throw new ArgumentException("a number is missing: " + string.Join(" ", w));
	}

	// NAME, or pixels X Y.
	static Vector3 Point(string[] w)
	{
		if (w.Length > 2) return new Vector3(Number(w, 1), Number(w, 2), 0);
		GameObject go = GameObject.Find(Word(w, 1));
		return go ? Host.ScreenPoint(go) : throw new ArgumentException("nothing named " + Word(w, 1));
	}
}
