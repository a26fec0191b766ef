using UnityEngine;
using System.Collections;

//
// フェード演出 (StartCoroutine に渡す)
// AlphaFade の _alpha は 0～255
//
public static class MyEffect {

	// ===== 今のアルファから _alpha(0～255) へ _time 秒で =====
	public static IEnumerator AlphaFade(UIWidget _widget, float _time, float _alpha, System.Action _cb = null){
		return Fade(_widget, () => _widget.color, c => _widget.color = c, _time, _alpha, _cb);
	}

	public static IEnumerator AlphaFade(tk2dSprite _sprite, float _time, float _alpha, System.Action _cb = null){
		return Fade(_sprite, () => _sprite.color, c => _sprite.color = c, _time, _alpha, _cb);
	}

	/// <summary>
	/// Typed as Object so Unity's == also catches a destroyed target; the fade then stops without
	/// calling _cb.
	/// </summary>
	static IEnumerator Fade(Object _target, System.Func<Color> _get, System.Action<Color> _set, float _time, float _alpha, System.Action _cb){
		if(_target == null) yield break;
		float from = _get().a;
		// _alpha 0–255 is clamped: 128 gives about 0.502, 300 gives 1.
		float to = Mathf.Clamp01(_alpha / 255f);
		float aTime = 0;
		while(aTime < _time){
			aTime += Time.deltaTime;
			if(_target == null) yield break;
			Color c = _get();
			_set(new Color(c.r, c.g, c.b, Mathf.Lerp(from, to, aTime / _time)));
			yield return null;
		}
		if(_target == null) yield break;
		Color last = _get();
		// Sets the exact end value, also when _time <= 0 skips the loop.
		_set(new Color(last.r, last.g, last.b, to));
		if(_cb != null) _cb();
	}

	// ===== 色だけ _r,_g,_b(0～255) へ (アルファはそのまま) =====
	public static IEnumerator ColorFade(UIWidget _widget, float _time, float _r, float _g, float _b, System.Action _cb){
		if(_widget == null) yield break;
		Color from = _widget.color;
		Color to = new Color(_r / 255f, _g / 255f, _b / 255f, from.a);
		float aTime = 0;
		while(aTime < _time){
			aTime += Time.deltaTime;
			if(_widget == null) yield break;
			float t = Mathf.Clamp01(aTime / _time);
			// Keeps the current alpha, not from.a, so an alpha fade running at the same time is
			// not undone.
			_widget.color = new Color(Mathf.Lerp(from.r, to.r, t), Mathf.Lerp(from.g, to.g, t), Mathf.Lerp(from.b, to.b, t), _widget.color.a);
			yield return null;
		}
		if(_widget == null) yield break;
		_widget.color = new Color(to.r, to.g, to.b, _widget.color.a);
		if(_cb != null) _cb();
	}

	// ===== UIManager の同名メソッドと同じ =====
	public static IEnumerator GoAlpha255(UISprite sprite, float sec, System.Action cb){
		return GoAlpha(() => sprite.color, c => sprite.color = c, sec, true, cb);
	}

	public static IEnumerator GoAlpha0(UISprite sprite, float sec, System.Action cb){
		return GoAlpha(() => sprite.color, c => sprite.color = c, sec, false, cb);
	}

	public static IEnumerator GoAlpha_tk2d_255(tk2dSprite sprite, float sec, System.Action cb){
		return GoAlpha(() => sprite.color, c => sprite.color = c, sec, true, cb);
	}

	public static IEnumerator GoAlpha_tk2d_0(tk2dSprite sprite, float sec, System.Action cb){
		return GoAlpha(() => sprite.color, c => sprite.color = c, sec, false, cb);
	}

	static IEnumerator GoAlpha(System.Func<Color> get, System.Action<Color> set, float sec, bool up, System.Action cb){
		float aTime = 0;
		while(aTime < sec){
			// Half of deltaTime: the fade lasts twice sec, e.g. sec 1.5 takes about 3 s. It starts
			// at 0 or 1, not at the current alpha.
			aTime += Time.deltaTime / 2f;
			Color c = get();
			set(new Color(c.r, c.g, c.b, up ? (aTime / sec) : (1 - aTime / sec)));
			yield return 0;
		}
		if(cb != null) cb();
		yield return 0;
	}
}
