/*
 * Plays the opening sequence. It fades in from black, then shows each textData line as the player
 * taps, fading text out and back in between lines. After the last line it shows a blood effect and
 * fades to stage 1. A blinking cursor marks when the next tap is accepted. uiDeffece is switched
 * off while text changes and on again afterwards, so taps are blocked only during the fades.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Opening : MonoBehaviour {
	
	public UIManager uiManager;
	public UISprite fadeAnime, wordsImage, bloodShower;
	public GameObject uiDeffece;
	[Multiline] public string[] textData;
	public UILabel opText;
	public UISprite opCursor;
	
	private int tapCount = 0;

	// Use this for initialization
	void Awake(){
		// The fade cover must be active before Start fades it out. Otherwise the opening would
		// show without the cover.
		if(!this.fadeAnime.gameObject.activeSelf) this.fadeAnime.gameObject.SetActive(true);
	}
	
	void Start () {
		AudioController.Play("OpeningBgm");
		StartCoroutine(MyEffect.AlphaFade(fadeAnime, 1.5f, 0f, delegate() {
			MyException.InVailCollider(fadeAnime);
			MyException.VailCollider(uiDeffece);
			AdbanceOpeningText();
			StartCoroutine("FlashCurSor");
			MyException.Show(opCursor);
		}));
		
	}
	
	public void AdbanceOpeningText(){
		// The first call only counts up, leaving the text already shown in the label. Later calls
		// fade to the next textData entry.
		if(this.tapCount != 0) StartCoroutine("FadeText");

		if(this.tapCount < 5) MyException.Hide(opCursor);
		// tapCount stops at 5, which ends the opening in FadeText.
		if(this.tapCount == 5) return;
		this.tapCount++;
	}
	
	private IEnumerator ShowBlood(){
		
		StartCoroutine(MyEffect.AlphaFade(bloodShower, 1.0f, 255));
		yield return new WaitForSeconds(1.3f);
		StartCoroutine(MyEffect.AlphaFade(bloodShower, 1.5f, 0f, delegate() {
			GoToSt1();
		}));
		
	}
	
	private bool screenChanged;
	public IEnumerator FadeText(){
		
		MyException.InVailCollider(uiDeffece);
        StartCoroutine(MyEffect.AlphaFade(opText, 1.0f, 0, delegate() {
			this.opText.text = textData[this.tapCount - 1];
		}));
		yield return new WaitForSeconds(1.2f);
		// At the last line, the blood effect starts and the tap blocker stays off, so no more taps
		// are taken.
		if(this.tapCount == 5) StartCoroutine("ShowBlood");
        StartCoroutine(MyEffect.AlphaFade(opText, 1.0f, 255, delegate() {
			if(this.tapCount != 5){
				MyException.VailCollider(uiDeffece);
				MyException.Show(opCursor);
			}
		}));
		
	}
	
	private void GoToSt1(){
		// The guard makes sure only one fade and one load of st1 happen.
		if(this.screenChanged) return;
		this.screenChanged = true;
		MyException.VailCollider(fadeAnime);
		StartCoroutine(MyEffect.AlphaFade(fadeAnime, 1.5f, 255, delegate() {
			Application.LoadLevel("st1");
		}));
	}
	
	private IEnumerator FlashCurSor(){
		StartCoroutine(MyEffect.AlphaFade(this.opCursor, 0.3f, 255));
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(MyEffect.AlphaFade(this.opCursor, 0.5f, 0, delegate() {
			// Restarts itself after each blink, so the cursor keeps flashing until the scene
			// changes.
			StartCoroutine("FlashCurSor");
		}));
	}
	
}
