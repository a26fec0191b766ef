// Stand-in for Unity 4's UnityEngine (engine not rebuilt): Screen, Time, Random, Debug, Application, yield instructions and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using StandIn;

namespace UnityEngine {
	public static class Screen {
		/// <summary>
		/// The screen is a fixed 640 by 960, unlike Unity, which reports the real display size.
		/// </summary>
		public static int width => 640;
		public static int height => 960;
	}

	public static class Time {
		internal static double now;
		public static float deltaTime { get; internal set; }
	}

	public static class Random {
		/// <summary>
		/// The generator is seeded with 0, so every run draws the same numbers; Unity's generator
		/// starts from a different seed each run.
		/// </summary>
		internal static System.Random rng = new System.Random(0);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public static class Debug {
		public static void Log(object message) => Engine.Say("log", message == null ? "Null" : message.ToString());
		public static void LogWarning(object message) => Engine.Say("log", "Warning: " + message);
		public static void LogError(object message) => Engine.Say("log", "Error: " + message);
		public static void LogException(Exception exception) => Engine.Say("log", "Exception: " + exception);
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		// the level loads at the end of the current frame (Engine.Step)
		public static void LoadLevel(string name) => Engine.pending = name;
		public static void LoadLevel(int index) => LoadLevel(Engine.Levels[index]);
		public static void OpenURL(string url) => Engine.Say("url", url);
		public static string persistentDataPath => Path.GetDirectoryName(Path.GetFullPath(Engine.PrefsPath));
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction {
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal string name;
		internal object wait;
		internal double since;
		internal int frame;
		internal bool done;
	}

	public sealed class SerializeField : Attribute { }
	public abstract class PropertyAttribute : Attribute { }
	public sealed class RangeAttribute : PropertyAttribute {
		public RangeAttribute(float min, float max) { }
	}
	public sealed class MultilineAttribute : PropertyAttribute {
		public MultilineAttribute() { }
		public MultilineAttribute(int lines) { }
	}
}
