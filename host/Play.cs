// The start: loads the scenes as Unity would, feeds the player's taps and prints what the player sees and hears.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;

/// <summary>
/// Wraps the engine for a scripted run: call the constructor, then Start, then Input once per line,
/// then End. Every frame run through Run ends in Watch, which prints only what changed.
/// </summary>
public class Play
{
	/// <summary>
	/// These names go to Engine.Levels. Build resolves each one to a SceneBuilders method named
	/// "Build_" plus the name, and logs an error when no such method exists.
	/// </summary>
	public static readonly string[] Levels = {
		"Title", "Op", "StageSelect", "st1", "st2", "st3", "st4", "st5", "st6", "st7", "st8", "st9", "st10",
		"BadEnd", "TrueEnd", "ED", "Archive", "AnotherEnd" };
	/// <summary>
	/// Run advances the engine in fixed steps of this size, so Stretch (6 s) comes to about 180
	/// steps.
	/// </summary>
	const float Frame = 1f / 30f;
	const float Stretch = 6f;	// game time run after each line of input

	/// <summary>
	/// The server is static and started only while it is null, so one process starts it once and
	/// later Play instances reuse it.
	/// </summary>
	static string server;
	readonly TextWriter output;
	/// <summary>
	/// The last text printed for each label; Watch prints a label only when its text differs from
	/// this.
	/// </summary>
	readonly Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();
	/// <summary>
	/// The last value seen for each Note key.
	/// </summary>
	readonly Dictionary<string, string> noted = new Dictionary<string, string>();
	/// <summary>
	/// The last state line for each watched component.
	/// </summary>
	readonly Dictionary<Component, string> pictures = new Dictionary<Component, string>();
	/// <summary>
	/// The position each bar had on the previous frame.
	/// </summary>
	readonly Dictionary<Transform, string> bars = new Dictionary<Transform, string>();
	/// <summary>
	/// The item names the item manager held on the previous frame; Watch compares them with the
	/// current list.
	/// </summary>
	List<string> box = new List<string>();
	bool loaded;	// a scene was loaded at the end of this frame: nothing of it has started yet

	public Play(TextWriter output)
	{
		this.output = output;
		if (server == null) server = GameServer.Start();
		// When the variable is set it takes the place of the in-process server.
		WWW.ServerOverride = Environment.GetEnvironmentVariable("YANDERE_SERVER") ?? server;	// set: another server on this machine
		// Clearing the server records and resetting the engine lets each Play start from an empty
		// state.
		GameServer.Cleared.Clear();
		GameServer.Challenged.Clear();
		Engine.Reset();
		Engine.Levels = Levels;
		Engine.ExecutionOrder[typeof(SerifDictionary)] = -100;	// the lines are filled before a stage's Start reads them
		// The engine calls Build with a scene's name to create its objects.
		Engine.SceneBuilder = Build;
		// End unsubscribes, so a later Play instance does not print through this writer.
		Engine.Said += Said;
	}

	static void Build(string scene)
	{
		// B's registries belong to one scene, so they are emptied before the next scene is built.
		// Otherwise taps and watches of the old scene would stay live.
		B.Clicks.Clear();
		B.Submits.Clear();
		B.Watched.Clear();
		B.Bars.Clear();
		// "st1" finds Build_st1. NonPublic is needed because the builders are private statics.
		MethodInfo m = typeof(SceneBuilders).GetMethod("Build_" + scene, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		if (m != null) m.Invoke(null, null);
		else Debug.LogError("Level '" + scene + "' couldn't be loaded");
	}

	void Said(string kind, string text)
	{
		// Watch reads this flag on the next frame. It skips the watched components and restarts
		// the item list.
		if (kind == "scene") loaded = true;
		// Ads and ordinary log lines are dropped; logs that begin with "Exception" still print.
		if (kind == "ad" || (kind == "log" && !text.StartsWith("Exception"))) return;
		output.WriteLine(kind + " " + text);
	}

	public void Start(string scene)
	{
		Engine.Load(scene);
		output.WriteLine("scene " + scene);
		// The new scene gets Stretch seconds so its start-up plays out before input arrives.
		Run(Stretch);
	}

	public void Input(string line)
	{
		line = line.Trim();
		// Blank lines and lines starting with '#' are neither echoed nor run.
		if (line.Length == 0 || line.StartsWith("#")) return;
		output.WriteLine("> " + line);
		string[] w = line.Split(' ');
		// "wait 2.5" runs exactly 2.5 s and skips the Stretch at the end. The invariant culture
		// parses "." the same way under every locale.
		if (w[0] == "wait") { Run(float.Parse(w[1], CultureInfo.InvariantCulture)); return; }
		if (w[0] == "swipe") {
			GameObject target = Find(w[1]);
			if (target == null) return;
			// A swipe still happens when Aim reports a miss; the miss is only printed.
			Engine.Swipe(Aim(target, out _), float.Parse(w[2], CultureInfo.InvariantCulture));
		} else if (w[0] == "type") {
			// The input field is the first active object, in Engine.Objects order, that has a
			// UIInput.
			UIInput input = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<UIInput>()).FirstOrDefault(i => i != null);
			if (input == null) { output.WriteLine("no input field"); return; }
			// The text after "type " (five characters); a bare "type" gives an empty value.
			input.value = line.Length > 5 ? line.Substring(5) : "";
			Action submit;
			if (B.Submits.TryGetValue(input, out submit)) submit();
		} else {
			// Any other line is taken as the name of an object to tap.
			GameObject target = Find(line);
			if (target == null) return;
			bool hit;
			Vector3 at = Aim(target, out hit);
			Action click;
			// The registered click runs only if the raycast reaches the target. Engine.Tap is sent
			// in either case.
			if (B.Clicks.TryGetValue(target, out click) && hit) click();	// NGUI's own raycast
			Engine.Tap(at);
		}
		// An unknown object returns before this point, so no game time passes for that line.
		Run(Stretch);
	}

	GameObject Find(string name)
	{
		GameObject go = Engine.FindAny(name);
		if (go == null) output.WriteLine("no object " + name);
		return go;
	}

	// the target's place on the screen, and whether a tap there reaches it; says what it reaches instead
	Vector3 Aim(GameObject target, out bool hit)
	{
		// Without a main camera, the world position is used as the screen point.
		Vector3 at = Camera.main != null ? Camera.main.WorldToScreenPoint(target.transform.position) : target.transform.position;
		GameObject[] hits = Hits(at);
		hit = hits.Contains(target);
		// For example: "missed BtnStart: hit FadeAnime".
		if (!hit) output.WriteLine("missed " + target.name + ": " + (hits.Length == 0 ? "nothing there" : "hit " + string.Join(", ", hits.Select(h => h.name))));
		return at;
	}

	// what Unity's raycasts reach at a place on the screen: a 3D collider, a 2D one
	static GameObject[] Hits(Vector3 at)
	{
		RaycastHit hit;
		Collider2D hit2D = Physics2D.OverlapPoint(at);
		Ray ray = Camera.main != null ? Camera.main.ScreenPointToRay(at) : new Ray(at, Vector3.forward);
		// The result holds at most two objects: the first 3D collider on the ray and the 2D
		// collider at the point. A null for either is dropped.
		return new[] { Physics.Raycast(ray, out hit) ? hit.collider.gameObject : null, hit2D != null ? hit2D.gameObject : null }.Where(h => h != null).ToArray();
	}

	public void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += Frame) {
			Engine.Step(Frame);
			Watch();
		}
	}

	// what changed on screen this frame
	void Watch()
	{
		foreach (Component c in B.Watched) {
			// While a load is pending, the new scene's components are skipped for one frame.
			if (c == null || loaded) continue;
			UIWidget w = c as UIWidget;
			tk2dSprite t = c as tk2dSprite;
			// A UIWidget counts as shown when it is enabled with alpha above 0. A tk2dSprite needs
			// its renderer enabled and alpha above 0. Any other component, such as a Transform,
			// needs only an active GameObject.
			bool on = c.gameObject.activeInHierarchy && (w != null ? w.enabled && w.alpha > 0 : t == null || (t.renderer.enabled && t.color.a > 0));
			string sprite = t != null ? t.spriteName : c is UISprite ? ((UISprite)c).spriteName : "";
			string state = on ? ("shown " + c.name + " " + sprite).Trim() : "hidden " + c.name;
			string last;
			// After the first sighting, a line prints on every state change. On the first sighting
			// it prints only if the component is shown, so things hidden at start stay silent.
			if (pictures.TryGetValue(c, out last) ? last != state : on) output.WriteLine(state);
			pictures[c] = state;
		}
		List<Kaede> kaedes = new List<Kaede>();
		ItemManager items = null;
		foreach (GameObject go in Engine.Objects) {
			Kaede kaede = go.GetComponent<Kaede>();
			if (kaede != null) kaedes.Add(kaede);
			if (items == null) items = go.GetComponent<ItemManager>();
			UILabel label = go.GetComponent<UILabel>();
			if (label == null) continue;
			// Forgetting the label means the same text is printed again when it returns.
			if (!go.activeInHierarchy || !label.enabled || string.IsNullOrEmpty(label.text)) { shown.Remove(label); continue; }
			string last;
			if (shown.TryGetValue(label, out last) && last == label.text) continue;
			shown[label] = label.text;
			// Newlines become spaces so each label prints as one line.
			output.WriteLine(Speaker(label) + label.text.Replace("\n", " "));
		}
		foreach (Kaede kaede in kaedes) {
			// isTwink is not public, so it is read through B.Get.
			string face = (bool)B.Get(kaede, "isTwink") ? "blinking" : kaede.face.spriteName;
			Note("face", face, "face " + face);
			Note("knife", kaede.knife.activeSelf.ToString(), kaede.knife.activeSelf ? "knife shown" : "knife hidden");
		}
		// Only the start of a shake prints; the line is null when x goes back to 0.
		if (Camera.main != null) Note("shake", (Camera.main.transform.localPosition.x != 0).ToString(), Camera.main.transform.localPosition.x != 0 ? "shake" : null);
		foreach (Transform bar in B.Bars) {
			string at = string.Format(CultureInfo.InvariantCulture, "{0} {1}", bar.localPosition.x, bar.localPosition.y), was;
			bars.TryGetValue(bar, out was);
			bars[bar] = at;
			// A bar whose position matches the previous frame has stopped. Note prints only if
			// this rest point differs from the last one, e.g. the item bar stopping at "-400 0"
			// after resting at "230 0".
			if (at == was) Note(bar.name, at, "moved " + bar.name + " " + at);	// come to rest
		}
		List<string> now = items != null ? new List<string>(items.items) : new List<string>();
		// After a load the comparison starts from an empty list, so none of the old scene's items
		// are reported as used.
		if (loaded) box = new List<string>();	// the box is the new scene's
		loaded = false;
		foreach (string got in now.Except(box)) output.WriteLine("item got " + got);
		// Without an item manager, "used" lines are suppressed, so a scene with no manager does
		// not report every item as used.
		foreach (string used in box.Except(now)) if (items != null) output.WriteLine("item used " + used);
		box = now;
		// An empty name means nothing is selected and prints nothing.
		if (items != null) Note("selected", items.selectedItemName, items.selectedItemName == "" ? null : "item selected " + items.selectedItemName);
	}

	// prints line when what it watches changes
	void Note(string key, string value, string line)
	{
		string last;
		bool seen = noted.TryGetValue(key, out last);
		noted[key] = value;
		// The first value of a key is only recorded. Later changes print, unless the line is null.
		if (seen && last != value && line != null) output.WriteLine(line);
	}

	static string Speaker(UILabel label)
	{
		SerifManager serif = Engine.Objects.Select(o => o.GetComponent<SerifManager>()).FirstOrDefault(s => s != null);
		// Any label other than the SerifManager's words text is prefixed with its own name.
		if (serif == null || serif.wordsText != label) return "label " + label.name + ": ";
		if (serif.namePlate == null || !serif.namePlate.gameObject.activeInHierarchy) return "";
		// The name plate's sprite, minus "chara_frame_", becomes the speaker tag: "chara_frame_x"
		// gives "[x] ".
		return "[" + serif.namePlate.spriteName.Replace("chara_frame_", "") + "] ";
	}

	public void End()
	{
		foreach (int n in GameServer.Challenged) output.WriteLine("server challenge stage " + n);
		foreach (int n in GameServer.Cleared) output.WriteLine("server clear stage " + n);
		// Prints what the server recorded and the final prefs, then unsubscribes from Said.
		foreach (KeyValuePair<string, string> p in PlayerPrefs.All()) output.WriteLine("prefs " + p.Key + "=" + p.Value);
		Engine.Said -= Said;
	}
}
