// Stand-in for GoKit (tween plug-in, not shipped): linear localPosition tweens, advanced by Engine.Tickers.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

public class AbstractGoTween { }

public class GoTween : AbstractGoTween {
	internal Transform target;
	internal float duration, elapsed;
	internal Vector3 from, to;
	internal Action<AbstractGoTween> done;
}

public class GoTweenConfig {
	internal Vector3 end;
	internal bool relative;
	internal Action<AbstractGoTween> done;
	/// <summary>
	/// Each call replaces the single stored end point, so only the last localPosition on a config
	/// takes effect, unlike GoKit, which collects every added property.
	/// </summary>
	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false) { end = endValue; relative = isRelative; return this; }
	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete) { done = onComplete; return this; }
}

public static class Go {
	static readonly List<GoTween> tweens = new List<GoTween>();

	public static GoTween to(Transform target, float duration, GoTweenConfig config) {
		if (!Engine.Tickers.Contains(Tick)) Engine.Tickers.Add(Tick);
		Vector3 from = target.localPosition;
		var tween = new GoTween { target = target, duration = duration, from = from, to = config.relative ? from + config.end : config.end, done = config.done };
		tweens.Add(tween);
		return tween;
	}

	static void Tick(float dt) {
		foreach (GoTween t in tweens.ToArray()) {
			if (t.target == null) { tweens.Remove(t); continue; }
			t.elapsed += dt;
			float k = t.duration > 0f ? Mathf.Clamp01(t.elapsed / t.duration) : 1f;
			t.target.localPosition = t.from + (t.to - t.from) * k;
			if (k < 1f) continue;
			tweens.Remove(t);
			t.done?.Invoke(t);
		}
	}
}
