/*
 * Plays the ending scene after the third story is cleared. It records the current play state in
 * PlayerPrefs and posts a clear record to a stats server. It then lifts the black fade cover and
 * fades in the logo and Alice. Three closing lines of text follow, and finally a home button
 * appears that fades the screen back out and loads the Title scene. All four fade coroutines
 * advance their timer by half the frame time, so a fade of `sec` seconds actually takes about
 * twice that long.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class  AnotherEnd: MonoBehaviour {
	

	UISprite BtnHome;
	UISprite FadeAnime;

	tk2dSprite Logo;
	tk2dSprite Alice;
	
	GameObject Words;
	UILabel AnnouncementText;
	

	
	// Use this for initialization
	void Start () {

		// These keys are written before anything else in the scene runs, so they are stored even
		// if the player leaves during the fade.
		PlayerPrefs.SetString ("PlayName", "Third");
		PlayerPrefs.SetString ("ThirdFirst", "");

		BtnHome = GameObject.Find ("BtnHome").GetComponent<UISprite> ();
		FadeAnime = GameObject.Find ("FadeAnime").GetComponent<UISprite> ();

		Logo = GameObject.Find ("Logo").GetComponent<tk2dSprite> ();
		Alice = GameObject.Find ("Alice").GetComponent<tk2dSprite> ();

		Words = GameObject.Find ("Words");
		Words.SetActive (false);

		AnnouncementText = GameObject.Find ("AnnouncementText").GetComponent<UILabel> ();

		// The cover's collider blocks taps while the scene fades in. It is switched off only once
		// the cover is fully transparent, and only then does the rest of the sequence start.
		StartCoroutine(UIGoAlpha0 (FadeAnime, 1f, () => {
			FadeAnime.gameObject.collider.enabled = false;
			StartCoroutine(Start_ ());
		}));

		// Started by name, so the upload runs in parallel with the fades and does not hold them
		// up.
		StartCoroutine ("logToServer");
	}
	

	IEnumerator Start_ () {



		
		// Logo and Alice fade in together, each over about 2 seconds of real time. The Words panel
		// turns on only when the logo's fade ends, and by then the first 3.5 second wait is
		// already running.
		StartCoroutine(GoAlpha255(Logo, 1f, () => {
			Words.SetActive (true);
		}));
		StartCoroutine(GoAlpha255(Alice, 1f, () => {
		}));
		
		
		yield return new WaitForSeconds(3.5f);
		

		// Looked up here rather than in Start because the Words panel is inactive until the logo
		// fade ends, and GameObject.Find does not return inactive objects.
		UILabel WordsText = GameObject.Find ("WordsText").GetComponent<UILabel>();
		WordsText.text = "人々にまつり上げられ\n不思議の国の女王となりました。";
		
		
		
		yield return new WaitForSeconds(3.5f);
		
		WordsText.text = "アリスの治めるようになった\n不思議の国は\nいつまでも、いつまでも栄えました。";

		yield return new WaitForSeconds(3.5f);
		
		WordsText.text = "そしてアリスも\n不思議の国と共に\nいつまでも・・・";

		yield return new WaitForSeconds(1f);

		// The button fades in over about 1 second of real time and only becomes tappable once it
		// is fully visible.
		StartCoroutine(UIGoAlpha255 (BtnHome, 0.5f, () => {
			BtnHome.gameObject.collider.enabled = true;
		}));

		yield return new WaitForSeconds(1f);



	}

	void SceneChange () {
		// Turning the collider off first stops a second tap from starting another fade and another
		// scene load.
		BtnHome.gameObject.collider.enabled = false;
		
		Singleton<SoundManager>.Instance.PlaySE("Btn");
		
		//フェード イン２
		FadeAnime.color = new Color(0, 0, 0, 0);
		StartCoroutine(UIGoAlpha255(FadeAnime, 0.5f, () => {
			
			AnnouncementText.enabled = true;
			
			
			
			StartCoroutine(GoHome());
		}));
		
	}
	
	
	
	IEnumerator GoHome () {
		

		yield return new WaitForSeconds(2f);
		
		Application.LoadLevel ("Title");
		
		
	}




	/// <summary>
	/// Sends the stored hash and os values with a fixed clearstage value of 2. The response is
	/// awaited but never read.
	/// </summary>
	IEnumerator logToServer(){
				WWWForm form = new WWWForm();
				form.AddField("myHash",PlayerPrefs.GetInt("myHash"));
				form.AddField("os", PlayerPrefs.GetInt("os"));
				form.AddField("clearstage", 2);
				WWW www  = new WWW("http://game-stats.example/yandere/clear_update.php",form);
				yield return www;
	}
	
	

	#region グラフィカルエフェクト クラス

	public IEnumerator UIGoAlpha255 (UISprite sprite, float sec, Action cb) {
		var aTime = 0f;
		while (aTime < sec) {
			// Dividing by 2 halves the speed. For example, with sec = 1 and 60 frames per second,
			// aTime grows by about 0.0083 each frame, so reaching 1 takes about 120 frames,
			// roughly 2 seconds.
			aTime += Time.deltaTime / 2;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
			yield return 0;
		}
		if (cb != null) cb ();
		yield return 0;
	}
	public IEnumerator UIGoAlpha0 (UISprite sprite, float sec, Action cb) {
		var aTime = 0f;
		while (aTime < sec) {
			aTime += Time.deltaTime / 2;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1 - aTime / sec);
			yield return 0;
		}
		if (cb != null) cb ();
		yield return 0;
	}
	
	public IEnumerator GoAlpha255 (tk2dSprite sprite, float sec, Action cb) {
		var aTime = 0f;
		while (aTime < sec) {
			aTime += Time.deltaTime / 2;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
			yield return 0;
		}
		if (cb != null) cb ();
		yield return 0;
	}
	public IEnumerator GoAlpha0 (tk2dSprite sprite, float sec, Action cb) {
		var aTime = 0f;
		while (aTime < sec) {
			aTime += Time.deltaTime / 2;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1 - aTime / sec);
			yield return 0;
		}
		if (cb != null) cb ();
		yield return 0;
	}

	#endregion  
}
