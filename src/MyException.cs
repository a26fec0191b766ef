/*
 * Static helpers for showing, hiding and enabling scene objects; each one works on a single
 * object, not on its children. Show and Hide change only what is drawn, and the collider helpers
 * change only the 3D and 2D colliders. Vaild and Invaild do both, resetting the color to plain
 * white or to mid grey.
 */
using UnityEngine;
using System.Collections;

//
// 表示・当たり判定の便利関数
//   SetActive        : オブジェクトごと出す/消す (Transform などにも拡張メソッドで使える)
//   Show/Hide        : 見た目だけ (当たり判定はそのまま)
//   VailCollider/InVailCollider : 当たり判定だけ (3Dも2Dも)
//   Vaild/Invaild    : ボタンを押せる/押せない (グレー表示と当たり判定)
//   InVisible        : アルファ0 (後で AlphaFade で出す)
//   Enable/Disable   : オブジェクトを有効/無効
//
public static class MyException {

	// ===== SetActive =====
	public static void SetActive(this Component _c, bool _active){
		_c.gameObject.SetActive(_active);
	}

	// ===== Show / Hide =====
	public static void Show(GameObject _obj){
		// Activates the object first, since an enabled renderer on an inactive object draws
		// nothing.
		if(!_obj.activeSelf) _obj.SetActive(true);
		SetVisible(_obj, true);
	}

	public static void Show(tk2dSprite _sprite){
		Show(_sprite.gameObject);
	}

	public static void Show(UIWidget _widget){
		if(!_widget.gameObject.activeSelf) _widget.gameObject.SetActive(true);
		_widget.enabled = true;
	}

	public static void Hide(GameObject _obj){
		SetVisible(_obj, false);
	}

	public static void Hide(tk2dSprite _sprite){
		Hide(_sprite.gameObject);
	}

	public static void Hide(UIWidget _widget){
		_widget.enabled = false;
	}

	// Renderer があれば Renderer、NGUI なら widget、どちらも無ければオブジェクトごと
	static void SetVisible(GameObject _obj, bool _visible){
		if(_obj.renderer != null){
			_obj.renderer.enabled = _visible;
			return;
		}
		UIWidget widget = _obj.GetComponent<UIWidget>();
		if(widget != null){
			widget.enabled = _visible;
			return;
		}
		// This last fallback deactivates the whole object, which also takes its colliders and
		// children out, unlike the other two branches.
		_obj.SetActive(_visible);
	}

	// ===== 当たり判定 =====
	public static void VailCollider(GameObject _obj){
		SetCollider(_obj, true);
	}

	public static void VailCollider(Component _c){
		SetCollider(_c.gameObject, true);
	}

	public static void InVailCollider(GameObject _obj){
		SetCollider(_obj, false);
	}

	public static void InVailCollider(Component _c){
		SetCollider(_c.gameObject, false);
	}

	static void SetCollider(GameObject _obj, bool _enabled){
		// Each kind of collider is checked for null, so an object with only a 3D or only a 2D
		// collider works, and one with neither is left as it is.
		if(_obj.collider != null) _obj.collider.enabled = _enabled;
		if(_obj.collider2D != null) _obj.collider2D.enabled = _enabled;
	}

	// ===== ボタンの有効/無効 (BtnManager.OneTimeColliderOff と同じ色) =====
	public static void Vaild(tk2dSprite _sprite){
		_sprite.color = Grey(_sprite.color, 1f);
		SetCollider(_sprite.gameObject, true);
	}

	public static void Vaild(UIWidget _widget){
		_widget.color = Grey(_widget.color, 1f);
		SetCollider(_widget.gameObject, true);
	}

	public static void Invaild(tk2dSprite _sprite){
		_sprite.color = Grey(_sprite.color, 0.5f);
		SetCollider(_sprite.gameObject, false);
	}

	public static void Invaild(UIWidget _widget){
		_widget.color = Grey(_widget.color, 0.5f);
		SetCollider(_widget.gameObject, false);
	}

	static Color Grey(Color _c, float _v){
		// Any tint is replaced: Grey(c, 0.5f) gives (0.5, 0.5, 0.5, c.a), so a later Vaild gives
		// white, not the earlier color.
		return new Color(_v, _v, _v, _c.a);
	}

	// ===== 透明にする (Renderer はそのまま) =====
	public static void InVisible(tk2dSprite _sprite){
		Color c = _sprite.color;
		// The renderer and collider stay on, so an invisible sprite can still be tapped.
		_sprite.color = new Color(c.r, c.g, c.b, 0f);
	}

	// ===== オブジェクトの有効/無効 =====
	public static void Enable(GameObject _obj){
		_obj.SetActive(true);
	}

	public static void Disable(GameObject _obj){
		_obj.SetActive(false);
	}

	public static void Disable(Component _c){
		_c.gameObject.SetActive(false);
	}

	// 表示されているか
	public static bool isRenderer(GameObject _obj){
		// An object with no Renderer, such as a bare NGUI widget, reads as false.
		return _obj.renderer != null && _obj.renderer.enabled;
	}
}
