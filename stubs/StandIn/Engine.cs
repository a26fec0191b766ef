// Stand-in for the Unity player loop (engine not rebuilt; host-facing, not Unity API): scene loads, frames, coroutines, Invoke, taps and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace StandIn {
	public static class Engine {
		public static string[] Levels = new string[0];
		// creates a scene's objects; Awake is held back until it returns
		public static Action<string> SceneBuilder;
		// lower first, default 0, for Awake, Start and Update
		public static Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();
		public static List<Action<float>> Tickers = new List<Action<float>>();
		// kinds: "sound", "url", "scene", "log", "share", "ad", "bgm", "anim"
		public static event Action<string, string> Said;

		sealed class Timer { public double due; public int frame; public Action act; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly Queue<InputFrame> inputs = new Queue<InputFrame>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static string pending;
		static bool building;
		static int frame, seed;
		static string prefsPath;

		public static IReadOnlyList<GameObject> Objects => objects;
		public static GameObject FindAny(string name) => objects.Find(o => o.name == name);

		public static string PrefsPath {
			get => prefsPath ??= Environment.GetEnvironmentVariable("YANDERE_PREFS")
				?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".yandere", "prefs.txt");
			set { prefsPath = value; PlayerPrefs.Reload(); }
		}
		public static int Seed { get => seed; set { seed = value; UnityEngine.Random.rng = new System.Random(value); } }

		public static void Say(string kind, string text) => Said?.Invoke(kind, text);

		// immediate load (the first scene); Application.LoadLevel loads at the end of a frame and says "scene"
		public static void Load(string scene) {
			foreach (GameObject go in objects.ToArray()) {
				Transform root = go.transform;
				while (root.parent != null) root = root.parent;
				if (!root.gameObject.keep) go.Kill();
			}
			Application.loadedLevelName = scene;
			Application.loadedLevel = Array.IndexOf(Levels, scene);
			building = true;
			try { SceneBuilder?.Invoke(scene); } finally { building = false; }
			AwakeAll();
		}

		public static void Step(float dt = 1 / 30f) {
			frame++;
			Time.deltaTime = dt;
			Time.now += dt;
			Input.now = inputs.Count > 0 ? inputs.Dequeue() : new InputFrame { mouse = Input.now.mouse };
			behaviours.RemoveAll(b => b == null);
			foreach (MonoBehaviour b in Ordered())
				if (Live(b) && b.awoken && !b.started && b.enabled) {
					b.started = true;
					if (Method(b.GetType(), "Start", 0) is MethodInfo m && Call(b, m, null) is IEnumerator e) b.StartCoroutine(e);
				}
			foreach (MonoBehaviour b in Ordered())
				if (Live(b) && b.started && b.enabled && Method(b.GetType(), "Update", 0) is MethodInfo m) Call(b, m, null);
			foreach (Coroutine c in routines.ToArray()) {
				if (c.done) continue;
				if (!Live(c.owner)) c.done = true;	// destroyed or deactivated: Unity stops it
				else if (c.frame < frame && Ready(c)) Advance(c);
			}
			routines.RemoveAll(c => c.done);
			foreach (Timer t in timers.ToArray())
				if (t.frame < frame && Time.now + 1e-5 >= t.due) { timers.Remove(t); Guard(t.act); }
			foreach (Action<float> tick in Tickers.ToArray()) Guard(() => tick(dt));
			if (pending != null) {
				string scene = pending;
				pending = null;
				Load(scene);
				Say("scene", scene);
			}
		}

		// next frame: button 0 down at this place on the screen
		public static void Tap(Vector3 at) => inputs.Enqueue(new InputFrame { down = true, mouse = at });

		// three frames of one touch: Began at this place, Moved and Ended dx to the right
		public static void Swipe(Vector3 at, float dx) {
			foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended }) {
				var touch = new Touch { phase = phase, position = new Vector2(phase == TouchPhase.Began ? at.x : at.x + dx, at.y) };
				inputs.Enqueue(new InputFrame { mouse = touch.position, touches = new[] { touch } });
			}
		}

		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) go.Kill();
			objects.Clear(); behaviours.Clear(); routines.Clear(); timers.Clear(); inputs.Clear();
			pending = null;
			building = false;
			frame = 0;
			Time.now = 0;
			Time.deltaTime = 0;
			Input.now = new InputFrame();
			Application.loadedLevelName = "";
			Application.loadedLevel = 0;
			Seed = seed;
		}

		// ---- called by the UnityEngine stand-in ----
		internal static void Created(GameObject go) => objects.Add(go);
		internal static void Forget(GameObject go) => objects.Remove(go);

		internal static void Added(MonoBehaviour b) {
			behaviours.Add(b);
			if (!building && b.gameObject.activeInHierarchy) Awake(b);
		}

		internal static void AwakeAll() {
			if (building) return;
			foreach (MonoBehaviour b in Ordered()) if (!b.awoken && Live(b)) Awake(b);
		}

		static void Awake(MonoBehaviour b) {
			b.awoken = true;
			if (Method(b.GetType(), "Awake", 0) is MethodInfo m) Call(b, m, null);
		}

		static List<MonoBehaviour> Ordered() => behaviours.OrderBy(b => ExecutionOrder.TryGetValue(b.GetType(), out int o) ? o : 0).ToList();
		static bool Live(MonoBehaviour b) => b != null && b.gameObject.activeInHierarchy;

		// a method by name, public or not, declared on the behaviour's class or a base below MonoBehaviour; prefers argc parameters
		internal static MethodInfo Method(Type type, string name, int argc) {
			if (!methods.TryGetValue((type, name), out MethodInfo[] found)) {
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methods[(type, name)] = found = list.ToArray();
			}
			return found.FirstOrDefault(m => m.GetParameters().Length == argc) ?? found.FirstOrDefault();
		}

		// an exception in a script is logged and the frame goes on, as in Unity
		internal static object Call(MonoBehaviour b, MethodInfo m, object value) {
			try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		static void Guard(Action act) {
			try { act(); } catch (Exception e) { Debug.LogException(e); }
		}

		internal static void After(float seconds, Action act) =>
			timers.Add(new Timer { due = Time.now + seconds, frame = frame, act = act });

		// runs the routine up to its first yield at once, as Unity does
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name) {
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, name = name };
			c.stack.Push(routine);
			routines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopRoutines(MonoBehaviour owner, string name) {
			foreach (Coroutine c in routines)
				if (ReferenceEquals(c.owner, owner) && c.name == name) c.done = true;
		}

		static bool Ready(Coroutine c) => c.wait switch {
			WaitForSeconds w => Time.now + 1e-5 >= c.since + w.seconds,
			Coroutine other => other.done,
			WWW www => www.isDone,
			_ => true,	// null, 0 or anything else: the next frame
		};

		static void Advance(Coroutine c) {
			try {
				while (!c.done) {
					IEnumerator top = c.stack.Peek();
					if (!top.MoveNext()) {
						c.stack.Pop();
						if (c.stack.Count == 0) c.done = true;
					} else if (top.Current is IEnumerator nested) {
						c.stack.Push(nested);	// runs to its end before the outer one goes on
					} else {
						c.wait = top.Current;
						c.since = Time.now;
						c.frame = frame;
						return;
					}
				}
			} catch (Exception e) {
				c.done = true;
				Debug.LogException(e);
			}
		}
	}
}
