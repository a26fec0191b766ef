// What the player sees that the label printer does not print: pictures and windows coming and going
// ("shown NAME [SPRITE]", "hidden NAME") and a bar come to rest at a new place ("moved NAME X Y").
using System.Collections.Generic;
using System.Globalization;
using StandIn;
using UnityEngine;

class Seen : MonoBehaviour
{
	readonly List<Component> things = new List<Component>();
	readonly List<Transform> bars = new List<Transform>();
	readonly Dictionary<Component, string> last = new Dictionary<Component, string>(), rest = new Dictionary<Component, string>();

	// things: a window (its Transform), an NGUI sprite or a 2D Toolkit sprite; bars: objects that scroll
	public static void Watch(Component[] things, params Transform[] bars)
	{
		Seen seen = B.Add<Seen>("Seen");
		seen.things.AddRange(things);
		seen.bars.AddRange(bars);
	}

	void Update()
	{
		foreach (Component c in things) {
			string now = Shown(c), was;
			bool known = last.TryGetValue(c, out was);
			last[c] = now;
			if (known ? now != was : now != null) Engine.Say(now != null ? "shown" : "hidden", now ?? c.name);
		}
		foreach (Transform t in bars) {
			string now = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", t.name, t.localPosition.x, t.localPosition.y), was, at;
			last.TryGetValue(t, out was);
			last[t] = now;
			if (!rest.TryGetValue(t, out at)) rest[t] = at = now;
			if (now == was && now != at) Engine.Say("moved", rest[t] = now);	// come to rest somewhere new
		}
	}

	// "NAME SPRITE" while the player can see it, else null
	static string Shown(Component c)
	{
		bool on = c.gameObject.activeInHierarchy;
		string sprite = "";
		UIWidget w = c as UIWidget;
		if (w != null) on &= w.enabled && w.alpha > 0f;
		if (c is UISprite) sprite = ((UISprite)c).spriteName;
		tk2dSprite t = c as tk2dSprite;
		if (t != null) {
			on &= (t.renderer == null || t.renderer.enabled) && t.color.a > 0f;
			sprite = t.spriteName;
		}
		return on ? (c.name + " " + sprite).Trim() : null;
	}
}
