// The host API of the engine stand-in, for example/ and tests only (the scripts do not call it):
// register scene builders, run a frame, set the input and the PlayerPrefs file, and read the log
// of what the stand-ins report.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 0.02f;

		internal class Call
		{
			internal MonoBehaviour target;
			internal string method;
			internal float due, repeat;
			internal Call(MonoBehaviour target, string method, float due, float repeat) { this.target = target; this.method = method; this.due = due; this.repeat = repeat; }
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<(string, bool)> loads = new List<(string, bool)>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<(MonoBehaviour, IEnumerator)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		static readonly List<(string, Action<string>)> builders = new List<(string, Action<string>)>();
		internal static int frame;
		internal static bool quit;
		static float fixedTime;

		public static readonly List<string> Log = new List<string>();
		public static Action<string> OnReport;
		public static string Scene { get; private set; }
		public static bool Quitted { get { return quit; } }
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		internal static void Report(string line)
		{
			Log.Add(line);
			if (OnReport != null) OnReport(line);
		}

		// Everything back to a new start, the PlayerPrefs read from the file (none: memory only).
		public static void Reset(string prefsFile)
		{
			objects.Clear(); destroyQueue.Clear(); loads.Clear(); invokes.Clear(); coroutines.Clear(); builders.Clear(); Log.Clear();
			frame = 0; quit = false; fixedTime = 0; Scene = null; OnReport = null;
			Time.timeScale = 1; Time.time = 0; Time.deltaTime = 0;
			Input.keys.Clear(); Input.touches.Clear(); Input.held = Input.down = Input.up = false;
			Input.mousePosition = Vector3.zero; Input.acceleration = Vector3.zero;
			Physics.Reset();
			IABAndroid.answersPaid = false;
			IABAndroidManager.Clear();
			PlayerPrefs.path = prefsFile;
			PlayerPrefs.Load();
		}

		// A name ending in '_' builds every scene that starts with it (Level_ for Level_1, Level_2...).
		public static void Register(string scene, Action<string> build) { builders.Add((scene, build)); }

		public static void SetMouse(bool held, bool down, bool up, Vector3 position)
		{
			Input.held = held; Input.down = down; Input.up = up; Input.mousePosition = position;
		}

		public static void SetKey(KeyCode key, bool held)
		{
			if (held) Input.keys.Add(key); else Input.keys.Remove(key);
		}

		public static void SetTouches(params Touch[] touches) { Input.touches = new List<Touch>(touches); }
		public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }

		// How often a sound has been played.
		public static int Plays(AudioSource source) { return source.plays; }

		// An object's pixel position on the screen of Camera.main.
		public static Vector3 ScreenPoint(GameObject go)
		{
			Vector3 v = Camera.main.WorldToViewportPoint(go.transform.position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, 0);
		}

		internal static void SendAll(GameObject go, string message, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour m && m.enabled && !m.destroyed) m.Send(message, args);
		}

		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> running = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.active)
					foreach (Component c in go.components)
						if (c is MonoBehaviour m && m.enabled && m.awoken) running.Add(m);
			return running;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour m in Running())
				if (!m.destroyed && m.gameObject.active && m.enabled) m.Send(message);
		}

		// One frame of FrameTime: Start, FixedUpdate and physics per fixed step of scaled time,
		// Update, Invoke and coroutines; then destroys and scene loads at the end of the frame.
		public static void Frame()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour m in Running())
				if (!m.started && !m.destroyed)
				{
					m.started = true;
					m.Send("Start");
				}
			for (fixedTime += Time.deltaTime; fixedTime >= Physics.Step * 0.999f; fixedTime -= Physics.Step)
			{
				Each("FixedUpdate");
				Physics.Simulate();
			}
			Each("Update");
			foreach (Call call in invokes.ToArray())
			{
				if (call.due > Time.time + 0.0001f) continue;
				if (call.repeat >= 0 && call.target) call.due += call.repeat; else invokes.Remove(call);
				if (call.target) call.target.Send(call.method);
			}
			if (Time.timeScale > 0)
				foreach ((MonoBehaviour owner, IEnumerator routine) in coroutines.ToArray())
					if (!owner || !routine.MoveNext()) coroutines.Remove((owner, routine));
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o is GameObject go) Remove(go);
				else if (o is Component c)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			destroyQueue.Clear();
			(string, bool)[] pending = loads.ToArray();
			loads.Clear();
			foreach ((string name, bool additive) in pending)
			{
				if (!additive)
					foreach (GameObject go in objects.ToArray())
						if (!go.kept && go.transform.parent == null) Remove(go);
				Action<string> build = builders.Find(b => b.Item1 == name || b.Item1.EndsWith("_") && name.StartsWith(b.Item1)).Item2;
				if (build == null) throw new InvalidOperationException("no scene " + name);
				if (!additive) Scene = name;
				Report((additive ? "load additive " : "load ") + name);
				build(name);
			}
			invokes.RemoveAll(c => !c.target);
		}

		static void Remove(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
		}
	}
}
