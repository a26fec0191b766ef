/*
 * Swaps the heroine's face sprite and runs a blink loop. ContinuousTwink shows face_1 for
 * twinkInterval, then face_2 for twinkTime, until isTwink is cleared. SetFace,
 * PlayContinuousTwinkAnime and ShowKnifeAnime all stop the loop first, so a running blink cannot
 * overwrite the new sprite.
 */
using UnityEngine;
using System.Collections;

//
// 楓(ヒロイン)の表情
// SetFace("smile_0") などで顔のスプライトを差し替える
// PlayContinuousTwinkAnime("kyouki") で"kyouki_1"と"kyouki_2"を繰り返す(まばたき)
//
public class Kaede : MonoBehaviour {

	public tk2dSprite face;				// 顔のスプライト(空なら同じオブジェクトのもの)
	public GameObject knife;			// ナイフ
	public float twinkInterval = 2.0f;	// まばたきの間隔
	public float twinkTime = 0.15f;		// 目を閉じている時間

	bool isTwink;

	void Awake(){
		if(face == null) face = GetComponent<tk2dSprite>();
	}

	// 表情を変える(まばたきは止める)
	public void SetFace(string _face){
		StopCoutinuesTwinkAnime();
		ChangeSprite(_face);
	}

	// まばたきを繰り返す
	public void PlayContinuousTwinkAnime(string _face){
		StopCoutinuesTwinkAnime();
		// Unity cannot start a coroutine on an inactive object, so only the open-eye frame is
		// shown.
		if(!gameObject.activeInHierarchy){
			ChangeSprite(_face + "_1");
			return;
		}
		isTwink = true;
		StartCoroutine("ContinuousTwink", _face);
	}

	public void StopCoutinuesTwinkAnime(){
		if(!isTwink) return;
		isTwink = false;
		StopCoroutine("ContinuousTwink");
	}

	IEnumerator ContinuousTwink(string _face){
		while(isTwink){
			ChangeSprite(_face + "_1");
			yield return new WaitForSeconds(twinkInterval);
			// Stopping during the open-eye wait leaves face_1 on screen rather than face_2.
			if(!isTwink) yield break;
			ChangeSprite(_face + "_2");
			yield return new WaitForSeconds(twinkTime);
		}
	}

	// ナイフを出す
	public void ShowKnifeAnime(){
		StopCoutinuesTwinkAnime();
		if(knife != null) knife.SetActive(true);
	}

	// ナイフをしまう
	public void HideKnifeAnime(){
		if(knife != null) knife.SetActive(false);
	}

	void ChangeSprite(string _name){
		if(face == null) face = GetComponent<tk2dSprite>();
		if(face != null) face.SetSprite(_name);
	}
}
