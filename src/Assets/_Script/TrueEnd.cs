/*
 * Plays the true-ending scene: a counter steps through six numbered text lines, then a callback
 * chain of fades shows a logo, hides the pictures and leads to the credits and end buttons. Start
 * plays the music, starts the cursor blink loop and, after a 0.1 s delay, shows the first line.
 * Each TrueEndSerif call advances the counter. At 4 the text moves up with a larger font while the
 * pictures fade in, at 5 it returns, and at 6 the text fades out to start the chain.
 * SetOverAlltext locks taps on the text button, and EnableOverAllTextBtn unlocks them.
 */
using UnityEngine;
using System.Collections;

public class TrueEnd : Singleton<TrueEnd> {

    private SerifManager serifManager;
    private UIManager uiManager;
    public UISprite fadeSprite;
    public UISprite trueEndLogo;
    public UISprite[] trueEndPicture;

    public UISprite[] trueEndBtns;

    public UISprite overAllTextBtn;
    public UILabel text;
    public UISprite cursor;
    public UISprite compLogo;
    public UISprite thanksText;
    public UISprite staff;
    /// <summary>
    /// Counts TrueEndSerif calls: 0–5 pick the keys "TrueEnd0" to "TrueEnd5", 6 starts the ending
    /// chain, and later calls only increment it.
    /// </summary>
    private int seriCount;
    private UIButton btnColors;

    void Start() {
        serifManager = SerifManager.Instance;
        uiManager = UIManager.Instance;
        StartCoroutine("LateStart");
        overAllTextBtn.color = new Color(1, 1, 1, 1);
        StartCoroutine("FlashCurSor");
        MyException.Hide(cursor);
        AudioController.Play("HappyEndBGM");
    }

    IEnumerator LateStart() {
        yield return new WaitForSeconds(0.1f);
        TrueEndSerif();
        TextFadeIn();
    }
    public void TrueEndSerif() {

        if(seriCount <= 5) {
            StartCoroutine(SetOverAlltext(serifManager.Serif["TrueEnd" + seriCount.ToString()]));
        }
        if(seriCount == 4) {
            text.fontSize = 30;
            KanadeFadeIn();
        } else if(seriCount == 5) {
            ResetFontSize();
        } else if(seriCount == 6) {
            TextFadeOut();
        }
        seriCount++;
    }

    IEnumerator SetOverAlltext(string _text) {
        // Taps on the text button stay blocked until EnableOverAllTextBtn turns this collider back
        // on.
        overAllTextBtn.collider2D.enabled = false;
        text.text = _text;
        text.GetComponent<TypewriterEffect>().ResetToBeginning();
        yield return new WaitForSeconds(1.0f);
    }

    void ResetFontSize() {
        text.transform.localPosition = new Vector2(194f, -132f);
        text.fontSize = 25;
    }

    void KanadeFadeIn() {
        text.transform.localPosition = new Vector2(-50f, 332f);
        for(int i = 0; i < trueEndPicture.Length; i++) {
            StartCoroutine(MyEffect.AlphaFade(trueEndPicture[i], 1.5f, 255, null));

        }
    }
    void TextFadeIn() {
        StartCoroutine(MyEffect.AlphaFade(text, 0.5f, 255, null));
    }


    void TextFadeOut() {
        // TrueEndLogoFadeIn is started by name, so it runs as its own coroutine once the text has
        // fully faded.
        StartCoroutine(MyEffect.AlphaFade(text, 1.5f, 0f, () => { StartCoroutine("TrueEndLogoFadeIn"); }));
    }

    IEnumerator TrueEndLogoFadeIn() {
        StartCoroutine(MyEffect.AlphaFade(trueEndLogo, 1.0f, 255, () => {
        }));
        // The logo holds for 3 s after its fade-in begins, then fades out, and DisableKanade runs
        // after that.
        yield return new WaitForSeconds(3.0f);
        StartCoroutine(MyEffect.AlphaFade(trueEndLogo, 1.0f, 0, () => { DisableKanade(); }));
    }

    void DisableKanade() {
        for(int i = 0; i < trueEndPicture.Length; i++) {
            StartCoroutine(MyEffect.AlphaFade(trueEndPicture[i], 1.0f, 0, null));

        }
        // Hiding the text button removes it for the rest of the scene, so no more lines can be
        // requested.
        overAllTextBtn.gameObject.SetActive(false);
        // Each credit step starts only when the previous fade reports completion: cover, compLogo,
        // staff, thanks text, then buttons.
        StartCoroutine(MyEffect.ColorFade(fadeSprite, 1.0f, 0, 0, 0,()=> {
            ShowCompLogo();    
        }));

    }
    void ShowCompLogo() {
        StartCoroutine(MyEffect.AlphaFade(compLogo, 0.5f, 255, () => { ShowStaff(); }));
    }
    void ShowStaff() {
        StartCoroutine(MyEffect.AlphaFade(staff, 0.5f, 255, () => { ShowThanksText(); }));
    }

    void ShowThanksText() {
        StartCoroutine(MyEffect.AlphaFade(thanksText, 1.0f, 255, () => { TrueEndBtnsFadeIn(); }));
    }

    void TrueEndBtnsFadeIn() {
        for(int i = 0; i < trueEndBtns.Length; i++) {
            // Every button's callback enables all the colliders, so they become tappable when the
            // first of these fades completes.
            StartCoroutine(MyEffect.AlphaFade(trueEndBtns[i], 1.0f, 255, () => {
                EnableBtnCollider();
            }));
        }
    }

    void EnableBtnCollider() {
        for(int i = 0; i < trueEndBtns.Length; i++) {
            trueEndBtns[i].collider2D.enabled = true;
        }
    }

    public void EnableOverAllTextBtn() {
        // The counter reads 7 after the line-6 call, while the ending chain is running, so the
        // button stays locked.
        if(seriCount == 0 || seriCount == 7) {
            return;
        } else {
            overAllTextBtn.collider2D.enabled = true;
        }
    }

    IEnumerator FlashCurSor() {
        StartCoroutine(MyEffect.AlphaFade(cursor, 0.3f, 255, null));
        yield return new WaitForSeconds(0.5f);
        // Restarting itself in the fade-out callback makes the cursor blink for as long as the
        // scene runs, once every 0.5 s plus the fade-out time.
        StartCoroutine(MyEffect.AlphaFade(cursor, 0.5f, 0, () => { StartCoroutine("FlashCurSor"); }));
    }
    public void GoToTitle() {
        StartCoroutine(MyEffect.AlphaFade(fadeSprite, 1.0f, 255, () => {
            Application.LoadLevel("Title");
        }));
    }
    public void TweetAction() {
        StartCoroutine(uiManager.Tweet());
    }
    public void LineAction() {
        StartCoroutine(uiManager.Line());
    }
    public void ReportAction() {
        StartCoroutine(uiManager.Report());
    }
    public void ReviewAction() {
        StartCoroutine(uiManager.Review());
    }

}
