// The endings ED (after stage 10) and AnotherEnd: their taps are NGUI button events, so they hold no PlayerAction.
using UnityEngine;

static partial class SceneBuilders
{
	static void Build_ED()
	{
		// The camera is tagged so Camera.main finds it, and Aim maps positions through it.
		B.At(B.Go("Main Camera"), 0, 0, 0).AddComponent<Camera>().tag = "MainCamera";
		Ending ed = B.Add<Ending>("Ending");
		ed.uiManager = B.Add<UIManager>("UIManager");
		ed.fadeAnime = B.Add<UISprite>("FadeAnime");
		// The ending starts behind a black fade.
		ed.fadeAnime.color = Color.black;
		ed.endingSprite = B.Add<UISprite>("EndingPicture");
		ed.endingSprite.spriteName = "ed_img1";
		ed.uitext = B.Add<UILabel>("EndingText");
		ed.tapBtn = B.Tap2D("EdTap");
		// BtnTap runs only when a tap's raycast reaches EdTap.
		B.OnClick(ed.tapBtn, ed.BtnTap);
		ed.fin = B.Add<UISprite>("Fin");
		ed.fin.alpha = 0f;
		ed.btns = B.At(B.Go("Btns"), 0, 0, B.Ui);	// BtnMove brings them up to y 200
		// These handlers reach Ending by method name through SendMessage and StartCoroutine. A
		// name that does not match fails only when the button is tapped.
		B.OnClick(B.Tap2D("BtnHome", ed.btns), () => ed.SendMessage("GoHome"));
		B.OnClick(B.Tap2D("BtnTweet", ed.btns), () => ed.StartCoroutine("Tweet"));
		B.OnClick(B.Tap2D("BtnReviewOpen", ed.btns), () => ed.SendMessage("BtnMove"));
		// The pop-up starts inactive, so its buttons cannot be hit until it is shown.
		ed.reviewPopUp = B.Go("ReviewPopUp", null, false);
		ed.reviewPanel = B.Add<UISprite>("ReviewPanel", ed.reviewPopUp);
		ed.reviewPanel.alpha = 0f;
		B.OnClick(B.Tap2D("BtnReview", ed.reviewPopUp), () => ed.StartCoroutine("Review"));
		B.OnClick(B.Tap2D("BtnReport", ed.reviewPopUp), () => ed.SendMessage("GoReport"));
		B.OnClick(B.Tap2D("BtnLine", ed.reviewPopUp), () => ed.StartCoroutine("Line"));
		B.OnClick(B.Tap2D("BtnReviewClose", ed.reviewPopUp), () => ed.SendMessage("ReviewClose"));
		// The pop-up is watched through its Transform, so it prints as shown or hidden by whether
		// it is active.
		B.Watched.AddRange(new Component[] { ed.endingSprite, ed.fin, ed.reviewPopUp.transform });
		// The button bar prints "moved" once it comes to rest.
		B.Bars.Add(ed.btns.transform);
	}

	static void Build_AnotherEnd()
	{
		B.At(B.Go("Main Camera"), 0, 0, 0).AddComponent<Camera>().tag = "MainCamera";
		AnotherEnd end = B.Add<AnotherEnd>("AnotherEnd");
		Extras.SoundManager();
		UISprite home = B.Add<UISprite>("BtnHome");
		home.alpha = 0f;
		// The home button starts invisible and its collider is disabled, so an early tap reaches
		// nothing.
		home.gameObject.AddComponent<BoxCollider>().enabled = false;
		B.OnClick(home.gameObject, () => end.SendMessage("SceneChange"));
		UISprite fade = B.Add<UISprite>("FadeAnime");
		fade.color = Color.black;
		// The black fade gets a full-screen collider at the B.Guards depth.
		B.FullScreen(fade.gameObject.AddComponent<BoxCollider>().gameObject, B.Guards);
		tk2dSprite logo = B.Tk2d("Logo"), alice = B.Tk2d("Alice");
		// Logo and Alice start at alpha 0 and are watched, so each prints when it fades in.
		logo.color = alice.color = new Color(1, 1, 1, 0);
		B.Add<UILabel>("WordsText", B.Go("Words"));
		// The announcement label is disabled, so Watch does not print it.
		B.Add<UILabel>("AnnouncementText").enabled = false;
		B.Watched.AddRange(new Component[] { logo, alice, home });
	}
}
