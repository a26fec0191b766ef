// Stand-in for Unity 4's PlayerPrefs: kept in a text file (Engine.PrefsPath), one "key<TAB>kind<TAB>value" line each, loaded lazily, written on each change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using StandIn;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, (string kind, string value)> prefs;

		static Dictionary<string, (string kind, string value)> Prefs {
			get {
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, (string, string)>();
				if (File.Exists(Engine.PrefsPath))
					foreach (string line in File.ReadAllLines(Engine.PrefsPath)) {
						string[] p = line.Split('\t');
						if (p.Length == 3) prefs[Unescape(p[0])] = (p[1], Unescape(p[2]));
					}
				return prefs;
			}
		}
		internal static void Reload() { prefs = null; }

		static string Get(string key, string kind) => Prefs.TryGetValue(key, out var v) && v.kind == kind ? v.value : null;
		/// <summary>
		/// Each set rewrites the whole file at once, unlike Unity, which keeps changes in memory
		/// until Save is called or the application quits.
		/// </summary>
		static void Set(string key, string kind, string value) { Prefs[key] = (kind, value); Save(); }

		public static int GetInt(string key, int defaultValue = 0) => Get(key, "int") is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, "float") is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Get(key, "string") ?? defaultValue;
		public static void SetString(string key, string value) => Set(key, "string", value);
		public static void Save() {
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Engine.PrefsPath)));
			File.WriteAllLines(Engine.PrefsPath, Prefs.Select(p => Escape(p.Key) + "\t" + p.Value.kind + "\t" + Escape(p.Value.value)));
		}
		// host use (not Unity API): every saved key and its value
		public static IEnumerable<KeyValuePair<string, string>> All() => Prefs.Select(p => new KeyValuePair<string, string>(p.Key, p.Value.value)).ToList();

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s) {
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				b.Append(c);
			}
			return b.ToString();
		}
	}
}
