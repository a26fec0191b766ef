/*
 * Shows the happy ending as a tap-through slideshow of nine fixed text pages, then fades to a
 * finish screen and opens a review popup. Start fades the cover sprite out, and the fade's
 * callback shows the first page. Each later tap advances tapCount and swaps the picture on some
 * pages. On the last page the tap button is hidden, and EnableReview fades in the cover and fin
 * sprites before showing the review panel. Other coroutines open a mail draft, a share message or
 * a review page through Application.OpenURL, and a group of tk2d alpha helpers fade sprites frame
 * by frame.
 */
using UnityEngine;
using System.Collections;


public class Ending : MonoBehaviour {

    public UIManager uiManager;
    public UISprite fadeAnime;
    private tk2dSprite WordsClose;
    public GameObject reviewPopUp;
    public UISprite endingSprite;
    public GameObject tapBtn;
    public UILabel uitext;
    public UISprite fin;
    public UISprite reviewPanel;

    public int BtnTapCnt;
    /// <summary>
    /// Set on the first SelectSecene call, so a second request returns early instead of loading a
    /// scene again.
    /// </summary>
    private bool Screenchenge;

    public GameObject btns;
    /// <summary>
    /// Index into endingtext, from 0 to 8. BtnTap never increments it on the last page, so it
    /// cannot pass the end of the array there.
    /// </summary>
    private int tapCount;

    private string[] endingtext = new string[] {
        "危機一髪のところでアリス達は\n奇妙な空間から抜け出すことができました。",
        "しかしアリス達が目にしたのは\n怒りに満ちた不思議の国の\n住人達でした。",
        "なぜ色を盗んだんだと\n皆白うさぎを怒りました。",
        "白うさぎは、不思議の国の\n住人達から色のないことを\n馬鹿にされたので、",
        "みんなを困らせてやろうと\n思ってやったと言って\n謝りました。",
        "それを聞いた不思議の国の\n住人達は、自分達も悪かった\nっと言って白うさぎを\n許しました。",
        "不思議の国の住人達と\n仲直りした白うさぎは、\n帰り方のわからないアリスを\n元の世界に戻してあげました。",
        "元の世界に帰ってきたアリスは\n嬉しそうにお姉さんに\n今見てきたことを話しました。",
        "家に戻る二人の上には、\n大きな虹がかかっていました。",
        
    };

    void Awake() {
        // The cover sprite must be active before Start fades it out.
        if(fadeAnime.gameObject.activeSelf == false) {
            fadeAnime.gameObject.SetActive(true);
        }
    }
    void Start() {
        // The first page comes from this callback rather than from a tap, which is why tapCount 0
        // plays no close sound.
        StartCoroutine(uiManager.GoAlpha0(fadeAnime, 1, () => {
            BtnTap();
        }));
        SetBgm();
    }

    void SetBgm() {
        AudioController.Play("EndingBgm");
    }
    //// 最初にTitleに戻る関数
    void GoHome() {
        Debug.Log("aaa");
        StartCoroutine(SelectSecene("Title"));
    }

    public void BtnTap() {
        if(tapCount != 0) {
            AudioController.Play("CloseBtnSound");
        }
        uitext.text = endingtext[tapCount];
        // The picture changes on pages 1, 3, 5, 6 and 7; other pages keep the previous one, e.g.
        // page 2 still shows ed_img2.
        if(tapCount == 1) {
            endingSprite.spriteName = "ed_img2";
        } else if(tapCount == 3) {
            endingSprite.spriteName = "ed_img3";
        } else if(tapCount == 5) {
            endingSprite.spriteName = "ed_img4";
        } else if(tapCount == 6) {
            endingSprite.spriteName = "ed_img5";
        } else if(tapCount == 7) {
            endingSprite.spriteName = "ed_img6";
        } else if(tapCount == 8) {
            tapBtn.SetActive(false);
            StartCoroutine("EnableReview");
            return;
        }
        tapCount++;
    }
    IEnumerator EnableReview() {
        // Timeline: 1.5 s after the last tap, the cover and fin fades start; 4 s after that, the
        // popup is activated and its panel fades in.
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(uiManager.GoAlpha255(fadeAnime, 1, () => {
        }));
        StartCoroutine(uiManager.GoAlpha255(fin, 1.6f, () => {

        }));
        yield return new WaitForSeconds(4.0f);
        reviewPopUp.SetActive(true);
        StartCoroutine(uiManager.GoAlpha255(reviewPanel, 0.3f, () => {
        }));
    }
    IEnumerator SelectSecene(string SeceneName) {
        if(Screenchenge) {
            yield break;
        }
        Screenchenge = true;
        Application.LoadLevel(SeceneName);
    }

    void GoReport() {
        StartCoroutine(Report());
    }
    void BtnMove() {
        Vector3 focosePos = btns.transform.localPosition;
        focosePos.y = 200f;
        Go.to(btns.transform, 0.5f, new GoTweenConfig()
            .localPosition(focosePos)
            .onComplete((c) => {
                reviewPopUp.SetActive(true);
            }));
    }

    void ReviewClose() {
        AudioController.Play("btn");
        reviewPopUp.SetActive(false);
    }

    IEnumerator Review() {
        AudioController.Play("btn");
        yield return new WaitForSeconds(0.1f);
        // Marks the review as done before opening the stored review address, which comes from
        // PlayerPrefs.
        PlayerPrefs.SetString("ReviewFin", "Fin");
        Application.OpenURL(PlayerPrefs.GetString("reviewurl"));
        reviewPopUp.SetActive(false);
    }

    IEnumerator Report() {
        AudioController.Play("btn");
        yield return new WaitForSeconds(0.3f);

        //メールアドレス
        string email = "support@studio.example";

        //件名
        string subject = "脱出ゲーム 病んでれの哭く頃に：不具合報告";
        subject = WWW.EscapeURL(subject).Replace("+", "%20");

        //バージョン
        subject += "ver102";

        Application.OpenURL("mailto:" + email + "?subject=" + subject);
        reviewPopUp.SetActive(false);
    }

    IEnumerator Line() {
        AudioController.Play("btn");
        yield return new WaitForSeconds(0.3f);
        //App IDとURl
        string MSG = "『脱出ゲーム 脱出ゲーム 病んでれの哭く頃に』アプリ！！→" +
            PlayerPrefs.GetString("lineurl", string.Empty);
        // The whole message, including the stored link, is escaped once so that it survives as a
        // single query value.
        string URL = "http://line.me/R/msg/text/?" + WWW.EscapeURL(MSG);

        //URLオープン
        Application.OpenURL(URL);
    }

    IEnumerator Tweet() {
        AudioController.Play("btn");

        //点数送信
        string getMessageUrl = "http://scores.example/yandere/twitter/str_a.php";
        WWWForm form = new WWWForm();
        form.AddField("com", 1);
        form.AddField("point", PlayerPrefs.GetInt("MyScore"));
        WWW www = new WWW(getMessageUrl, form);
        yield return www;
        // Nothing is opened if the score request fails; on success, the server's reply text
        // becomes the tweet text.
        if(!string.IsNullOrEmpty(www.error)) yield break;
        string format = "https://twitter.com/intent/tweet?&text={0}";
        string url = string.Format(format, WWW.EscapeURL(www.text));
        Application.OpenURL(url);
    }

    public void ReviewPopUp() {
        if(PlayerPrefs.GetString("ReviewFin", string.Empty) == string.Empty) {
        }
    }
    /// <summary>
    /// Time advances at half speed, so the loop lasts about 2 × sec. Alpha is written only while
    /// the ratio is below 0.8, leaving the sprite at the last value under that limit; e.g. sec = 1
    /// runs for about 2 s and stops just under 0.8.
    /// </summary>
    IEnumerator GoAlpha204(tk2dSprite sprite, float sec, System.Action cb) {
        float aTime = 0f;
        while(aTime < sec) {
            aTime += Time.deltaTime / 2f;
            if(aTime / sec < 0.8f) {
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, (aTime / sec));
            }
            yield return 0;
        }
        if(cb != null) cb();
        yield return 0;
    }

    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb) {
        float aTime = 0f;
        while(aTime < sec) {
            aTime += Time.deltaTime / 2f;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, (aTime / sec));
            yield return 0;
        }
        if(cb != null) cb();
        yield return 0;
    }



    /// <summary>
    /// Uses the same half-speed clock as the other helpers. An alpha of 255 ramps up from 0, and
    /// any other value ramps down from 1, regardless of the sprite's starting alpha.
    /// </summary>
    IEnumerator GoAlpha_Tk2d(tk2dSprite sprite, float sec, int alpha, System.Action cb) {
        float aTime = 0f;
        while(aTime < sec) {
            aTime += Time.deltaTime / 2f;
            if(alpha == 255) {
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, (aTime / sec));
            } else {
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1 - aTime / sec);
            }
            yield return 0;
        }
        if(cb != null) cb();
        yield return 0;
    }

    /// <summary>
    /// Fades toward 0 on the same half-speed clock; e.g. sec = 0.5 takes about 1 s.
    /// </summary>
    public IEnumerator GoAlpha_tk2d_0(tk2dSprite sprite, float sec, System.Action cb) {
        float aTime = 0f;
        while(aTime < sec) {
            aTime += Time.deltaTime / 2f;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1 - aTime / sec);
            yield return 0;
        }
        if(cb != null) cb();
        yield return 0;
    }

    public IEnumerator GoAlpha_tk2d_255(tk2dSprite sprite, float sec, System.Action cb) {
        float aTime = 0f;
        while(aTime < sec) {
            aTime += Time.deltaTime / 2f;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, (aTime / sec));
            yield return 0;
        }
        if(cb != null) cb();
        yield return 0;
    }

}
