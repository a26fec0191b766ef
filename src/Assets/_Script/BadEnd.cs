/*
 * Plays the bad-ending scene as a sequence of timed sprite fades driven by a line counter. Start
 * launches BloodEffect, which flashes the blood sprites, shows the text label and makes the first
 * BadEndSerif call. Each later BadEndSerif call shows the next numbered line, and at set counts it
 * fades the background and eye effect in or out. At count 7 a callback chain fades out the text,
 * then fades in the logo, picture and end buttons. When the buttons finish, their colliders are
 * enabled and the hint frame appears.
 */
using UnityEngine;
using System.Collections;

public class BadEnd : Singleton<BadEnd> {

    private SerifManager serifManager;
    [SerializeField]
    private UIManager uiManager;
    public UISprite fadeSprite;

    public UISprite[] bg;
    public UISprite[] eyeEffect;
    public UISprite badEndLogo;
    public UISprite picture;

    public UISprite[] badEndBtns;
    public GameObject overAllTextBtn;
    public UISprite[] blood;

    public UILabel text;
    public UISprite hintFrame;
    /// <summary>
    /// Counts BadEndSerif calls: 0–6 select the keys "BadEnd0" to "BadEnd6", 7 starts the closing
    /// chain and 8 is where the counter stops.
    /// </summary>
    private int seriCount;

    void Start() {
        // This must be set before BloodEffect reaches BadEndSerif, which reads its Serif table.
        serifManager = SerifManager.Instance;
        StartCoroutine("BloodEffect");
    }

    IEnumerator BloodEffect() {
        print("moveCheck");
        // The first blood sprite gets a one-second head start and the rest start 0.05 s apart;
        // e.g. four sprites begin at about 0, 1.05, 1.10 and 1.15 s.
        for(int i = 0; i < blood.Length; i++) {
            StartCoroutine(MyEffect.AlphaFade(blood[i], 0.1f, 255, null));
            if(i == 0) {
                yield return new WaitForSeconds(1.0f);
            }
            yield return new WaitForSeconds(0.05f);

        }

        // All blood sprites fade out together, and the text fades in 0.8 s later, just before the
        // first line is set.
        yield return new WaitForSeconds(1.0f);
        for(int i = 0; i < blood.Length; i++) {
            StartCoroutine(MyEffect.AlphaFade(blood[i], 0.6f, 0, () => { }));
        }
        yield return new WaitForSeconds(0.8f);
        StartCoroutine(MyEffect.AlphaFade(text, 1.0f, 255, null));

        BadEndSerif();
        AudioController.Play("BadEndBGM");
    }
    public void BadEndSerif() {
        // Counts 7 and 8 have no line key, so for them only the branches below act.
        if(seriCount < 7) {
            StartCoroutine(SetOverAlltext(serifManager.Serif["BadEnd" + seriCount.ToString()]));
        }

        if(seriCount == 2) {
            EyeEffectFadeIn();
            BGFadeIn();
        } else if(seriCount == 6) {
            BGFadeOut();
            EyeEffectFadeOut();
        } else if(seriCount == 7){
            TextFadeOut();
        }else if(seriCount == 8) {
            // Returning here skips the increment, so the counter stays at 8 and any further call
            // does nothing.
            return;
        }
        seriCount++;
    }

    IEnumerator SetOverAlltext(string _text) {
        // Taps on the text button stay blocked until EnableOverAllTextBtn re-enables this
        // collider.
        overAllTextBtn.collider2D.enabled = false;
        text.text = _text;
        text.GetComponent<TypewriterEffect>().ResetToBeginning();
        yield return new WaitForSeconds(1.0f);
    }

    void BGFadeIn() {
        for(int i = 0; i < bg.Length; i++) {
            StartCoroutine(MyEffect.AlphaFade(bg[i], 1.0f, 255, null));
        }
    }

    void EyeEffectFadeIn() {
        for(int i = 0; i < eyeEffect.Length; i++) {
            StartCoroutine(MyEffect.AlphaFade(eyeEffect[i], 0.5f, 255, null));

        }
    }
    void BGFadeOut() {
        for(int i = 0; i < bg.Length; i++) {
            StartCoroutine(MyEffect.AlphaFade(bg[i], 1.5f, 0f, () => { }));
        }
    }
    void EyeEffectFadeOut() {
        for(int i = 0; i < eyeEffect.Length; i++) {
            StartCoroutine(MyEffect.AlphaFade(eyeEffect[i], 0.8f, 0f, null));
        }
    }
    void TextFadeOut() {
        StartCoroutine(MyEffect.AlphaFade(text, 1.5f, 0f, () => { BadEndLogoFadeIn(); }));
    }

    void BadEndLogoFadeIn() {
        StartCoroutine(MyEffect.AlphaFade(badEndLogo, 1.0f, 255, () => { PictureFadeIn(); }));
    }

    void PictureFadeIn() {
        StartCoroutine(MyEffect.AlphaFade(picture, 0.8f, 255, () => { BadEndBtnsFadeIn(); }));
    }

    void HintFrameFadeIn() {
        StartCoroutine(MyEffect.AlphaFade(hintFrame, 0.8f, 255, () => { }));
    }
    void BadEndBtnsFadeIn() {
        for(int i = 0; i < badEndBtns.Length; i++) {
            // Each button's callback runs both steps, so with three buttons the colliders are
            // enabled three times and the hint frame fade is started three times.
            StartCoroutine(MyEffect.AlphaFade(badEndBtns[i], 1.5f, 255, () => {
                EnableBtnCollider();
                HintFrameFadeIn();

            }));
        }
    }

    void EnableBtnCollider() {
        for(int i = 0; i < badEndBtns.Length; i++) {
            badEndBtns[i].collider2D.enabled = true;
        }
    }

    public void EnableOverAllTextBtn() {
        // At 0 no tap has advanced a line yet, and at 8 the closing chain owns the screen, so the
        // text button stays locked.
        if(seriCount == 0 || seriCount == 8) {
            return;
        } else {
            overAllTextBtn.collider2D.enabled = true;
        }
    }
    public void GoToTitle() {
        // The scene change waits until the cover sprite's fade has finished.
        StartCoroutine(MyEffect.AlphaFade(fadeSprite, 1.0f, 255, ()=> {
            Application.LoadLevel("Title");
        }));
    }
    public void TweetAction() {
        StartCoroutine(uiManager.Tweet());
    }
    public void LineAction() {
        StartCoroutine(uiManager.Line());
    }


}
