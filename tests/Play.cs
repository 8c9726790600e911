// Drives the game through the example's boot, scenes and commands, as a player would.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	// From the title to level page 1 with the first helicopter.
	public const string ToLevels = "wait 1.2\ntap touch\nwait 1.2\ntap select_h1\nwait 1.2";
	// From the placed helicopter up and right until the hook has taken the box.
	public const string ToBox = "hold UpArrow\nwait 0.5\nrelease UpArrow\nwait 0.5\nhold RightArrow\nwait 5.5\nrelease RightArrow\nwait 1.5";
	// With the box on the hook, on to its slot.
	public const string ToSlot = "hold RightArrow\nwait 2.3\nrelease RightArrow\nwait 2";

	public static void Boot(bool lite = false, string prefs = null) { Program.Boot(lite, prefs, null); }
	public static void Run(string commands) { Program.Run(commands); }
	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static bool Shown(string name) { return Find(name).renderer.enabled; }
	public static float Alpha(string name) { return Find(name).renderer.material.color.a; }
	public static Vector3 At(string name) { return Find(name).transform.position; }
	public static void Put(string name, float x, float y) { Find(name).transform.position = new Vector3(x, y, 0); }
	public static bool Logged(string line) { return Host.Log.Contains(line); }
	public static int Plays(string sound) { return Host.Plays(Find(sound).audio); }
	public static float CameraX(string name) { return At(name).x - At("Main Camera").x; }
	public static DontDestroy Store { get { return (DontDestroy)Find("GlobalStore").GetComponent(typeof(DontDestroy)); } }

	// Boots and opens level n from its level page, with levels up to n - 1 played unless told.
	public static void Level(int n, bool lite = false, string control = "accel", int played = -1)
	{
		Boot(lite);
		PlayerPrefs.SetInt("played_levels", played < 0 ? n - 1 : played);
		PlayerPrefs.SetString("control_type", control);
		if (n >= 10) PlayerPrefs.SetInt("levels", 1);
		Run(ToLevels);
		if (n > 15) Run("swipe left\nwait 1.2");
		Run("tap but_lev_" + n + "\nwait 2");
	}

	// The README's input, between its ```text fence and the closing one.
	public static string ReadmeInput()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "README.md"))) dir = Path.GetDirectoryName(dir);
		string text = File.ReadAllText(Path.Combine(dir, "README.md"));
		int start = text.IndexOf("```text\n") + 8;
		return text.Substring(start, text.IndexOf("```", start) - start);
	}
}
