/*
 * Runs the puzzle logic for one stage. Start looks up the shared managers by scene object name,
 * and TouchAction and TouchAction2D send taps on scene objects and UI buttons to handlers, chosen
 * by object name. The handlers grant items through ItemManager, show lines through SerifManager
 * and keep progress in private booleans. The mixer can only run once the cord is plugged in
 * (isConect), the outlet is on (isTrueElect) and milk is inside; stopping a strawberry-milk run
 * sets isMixed. A five-digit tenkey unlocks the shelf, and using the photo on the character starts
 * the clear lines, which end in StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Action = System.Action;

public class GameManager_St6 : MonoBehaviour
{
    private FlagManager flagManager;
    private BtnManager	btnManager;
    private SerifManager serifManager;
    private ItemManager itemManager;
    private UIManager uiManager;
    private StageManager stageManager;
    private UIInput playerInput;

    public Kaede kaede;
    public tk2dSprite[] doorShadow;
    public GameObject tenkey;
    public GameObject[] tenkeyBtn;
    public tk2dSprite[] tenkeyNumber;
    public tk2dSprite electSwitch;
    public GameObject mixerCode;
    public GameObject mixerLamp;

    public GameObject oneRoomShelf;

    public tk2dSprite[] milkAndStrawberry;
    public tk2dSprite[] strawberry;

    public GameObject strawberryMilkHint;
    public tk2dSpriteAnimator[] mixerAnime;

    public GameObject bgApple;

    private bool isGetApple = false;
    private bool isConect = false;
    private bool isTrueElect = false;
    private bool isOnMixer = false;
    private bool isInMilk = false;
    private bool isInStraberry = false;
    private bool isMixed = false;
    private bool isFlashed = false;
    private bool isGetPicture = false;

    /// <summary>
    /// Current digit shown on each of the five tenkey buttons, indexed by the number at the end of
    /// the button name; each value cycles from 0 to 9.
    /// </summary>
    private int[] tapCount = new int[5];
    /// <summary>
    /// Digits that tapCount must equal, position by position, for the tenkey to open.
    /// </summary>
    private int[] answer = new int[] { 1, 5, 3, 6, 9 };

    /// <summary>
    /// Index of the last random line shown, so that RandomSerif never shows the same index twice in
    /// a row.
    /// </summary>
    private int preRandomNo = 0;

    private bool isSetRecollectionText = false;

    private bool clearFlag = false;
    private bool clearTalking = false;

    /// <summary>
    /// Step of the clear dialogue; ClearSerif builds the text key from it and moves it forward by
    /// one on each call.
    /// </summary>
    private int clearSerifCount = 0;
    private int kaedeConversationCount = 0;

    private bool isKaedeConversation = false;

	// Use this for initialization
	void Start ()
    {
        // Every manager is looked up by its exact scene object name, so renaming one of those
        // objects makes the lookup fail here.
        flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
        btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
        serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
        itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();

        LoveItemSetter();

        if (!isSetRecollectionText)
        {
            // Delayed by 0.1 seconds through Invoke with the method name as a string, so renaming
            // SetRecollectionText silently stops this call.
            this.Invoke("SetRecollectionText", 0.1f);
        }
    }

    /// <summary>
    /// LoveItemFlagのON/OFF設定
    /// </summary>
    private void LoveItemSetter()
    {
        // When LovePointCheckOne(5) is true, the background apple is hidden, so it can't be picked
        // up a second time.
        if (flagManager.LovePointCheckOne(5))
        {
            bgApple.SetActive(false);
        }
    }
	
    /// <summary>
    /// Shows the fade object, hides the words window and every button in btnManager.btn that is
    /// still active, then hands control to uiManager.EnableClearBtn. TouchAction2D starts it by
    /// name once clearFlag is set.
    /// </summary>
    public IEnumerator StageClear()
    {
        if (!uiManager.fadeAnime.gameObject.activeSelf)
        {
            uiManager.fadeAnime.gameObject.SetActive(true);
        }

        if (btnManager.words.activeSelf)
        {
            btnManager.words.SetActive(false);
        }

        for(int i = 0; i < btnManager.btn.Length; i++)
        {
            if (btnManager.btn[i].activeSelf)
            {
                btnManager.btn[i].SetActive(false);
            }
        }

        StartCoroutine(uiManager.EnableClearBtn());
        yield return null;
    }

    private IEnumerator FadeEffect()
    {
        // Turned on before the fade and only turned off in the fade-out callback, so the two calls
        // stay paired across the whole 0.3 s in, 1.2 s wait and 0.6 s out sequence.
        btnManager.EnableDefence();

        if (!uiManager.fadeAnime.gameObject.activeSelf)
        {
            uiManager.fadeAnime.gameObject.SetActive(true);
        }

        StartCoroutine(MyEffect.GoAlpha255(uiManager.fadeAnime, 0.3f, ()=> 
        { 
        }));

        yield return new WaitForSeconds(1.2f);
        StartCoroutine(MyEffect.GoAlpha0(uiManager.fadeAnime, 0.6f, () =>
        {
            btnManager.DisableDefece();
        }));
    }

    public void TouchAction(Transform _hit)
    {

        // The Contains checks run before the exact-name checks, so any name holding "Character_",
        // "ItemPicture" or "TenkeyBtn" goes to those handlers first; every other branch needs the
        // exact name.
        if (_hit.name.Contains("Character_"))
            SetCharactorsSerif(_hit);
        else if (_hit.name.Contains("ItemPicture"))
            ItemPictureSerif();
        else if (_hit.name.Contains("TenkeyBtn"))
            OperateTenkey(_hit);
        else if (_hit.name == "GetPicture")
            GetPicture(_hit);
        else if (_hit.name == "GetMixer")
            GetMixer(_hit);
        else if (_hit.name == "GetMilk")
            GetMilk(_hit);
        else if (_hit.name == "Item3")
            GetStrawberry();
        else if (_hit.name == "Item0")
            GetApple();
        else if (_hit.name == "ItemMilk")
            MilkSerif();
        else if (_hit.name == "ItemStrawberry")
            StrawberrySerif();
        else if (_hit.name == "ItemApple")
            AppleSerif();
        else if (_hit.name == "MixerTop")
            SetMaterial();
        else if (_hit.name == "SetConecter")
            ConectMixerCode(_hit);
        else if (_hit.name == "ElectOutletSwtch")
            ElectSwitch();
        else if (_hit.name == "MixerBottom")
            MixerSwitch();
        else if (_hit.name == "_15369Serif")
            StrawMilkSerif();
    }

    public void TouchAction2D(Transform _2Dhit)
    {
        // When both isKaedeConversation and clearTalking are true, the advance button goes to
        // KaedeConversation, because that branch is tested first.
        if (_2Dhit.name == "WordsAdbance" && isKaedeConversation)
            KaedeConversation();
        else if (_2Dhit.name == "WordsAdbance" && clearTalking)
            ClearSerif();
        else if (_2Dhit.name == "WordsClose" && clearFlag)
            StartCoroutine("StageClear");
        else if (_2Dhit.name == "BtnReturn")
            DisConectMixerCode();
        else if (_2Dhit.name == "BtnRight" || _2Dhit.name == "BtnLeft")
            WhereToFlasn();
    }

    /// <summary>
    /// ミキサー取得
    /// </summary>
    private void GetMixer(Transform _hit)
    {
        MyException.SetActive(_hit, false);
        itemManager.ItemGet(4);
        btnManager.GimmicItemAction("mixer");
    }

    /// <summary>
    /// 牛乳取得
    /// </summary>
    private void GetMilk(Transform _hit)
    {
        MyException.SetActive(_hit, false);
        itemManager.ItemGet(2);
        btnManager.GimmicItemAction("milk_up");
    }

    /// <summary>
    /// いちご取得
    /// </summary>
    private void GetStrawberry()
    {
        btnManager.GimmicItemAction("sustrawberry");
    }

    /// <summary>
    /// りんご取得
    /// </summary>
    private void GetApple()
    {
        btnManager.GimmicItemAction("apple");
        isGetApple = true;
    }

    /// <summary>
    /// ミキサーのコンセント差し込み
    /// </summary>
    private void ConectMixerCode(Transform _hit)
    {
        // The cord shows as plugged in when UseItemCheck reports any of the three mixer keys;
        // otherwise the cord is hidden and the mixer counts as unplugged.
        if (itemManager.UseItemCheck("mixer", false) || itemManager.UseItemCheck("mixer1", false) || itemManager.UseItemCheck("mixer2", false))
        {
            _hit.renderer.enabled = true;
            isConect = true;
            
            if (isMixed)
                serifManager.EnableUpSerif("これ以上混ぜる必要はなさそうだな", "takahiro");
        }
        else
        {
            _hit.renderer.enabled = false;
            isConect = false;
        }
    }

    /// <summary>
    /// ミキサーのコンセント抜く
    /// </summary>
    private void DisConectMixerCode()
    {
        // Skipped while btnManager.stateNo is 1. StopMixing runs before isOnMixer is cleared
        // because StopMixing reads isOnMixer to pick which fade to reverse.
        if (btnManager.stateNo != 1)
        {
            mixerCode.renderer.enabled = false;
            isConect = false;
            StopMixing();
            isOnMixer = false;
            AudioController.Stop("mixer_se1");
        }
    }

    /// <summary>
    /// コンセントのスイッチ
    /// </summary>
    private void ElectSwitch()
    {
        AudioController.Play("outlet_elec_se");

        // Turning the outlet off while the mixer runs also stops it, in the same order as
        // elsewhere: StopMixing first, then isOnMixer cleared, then the sound stopped.
        if (isTrueElect)
        {
            electSwitch.SetSprite("outlet_off");
            isTrueElect = false;

            if (isOnMixer)
            {
                StopMixing();
                isOnMixer = false;
                AudioController.Stop("mixer_se1");
            }
        }
        else
        {
            electSwitch.SetSprite("outlet_on");
            isTrueElect = true;
        }
    }

    /// <summary>
    /// ミキサーのスイッチ
    /// </summary>
    private void MixerSwitch()
    {
        //入れたけどコンセント刺してない
        if (isInMilk && isInStraberry && !isConect)
        {
            serifManager.EnableUpSerif("いちごと牛乳を入れたけど\nコンセントはどこだろう･･･", "takahiro");
        }
        //コンセント刺してない
        else if (!isConect)
        {
            serifManager.EnableUpSerif("ミキサーだ\nコンセントに刺さっていないな", "takahiro");
        }
        //電源入ってない
        else if (!isTrueElect)
        {
            serifManager.EnableUpSerif("電源が入っていないみたいだ", "takahiro");
        }
        //すでに混ぜた後
        else if (isMixed)
        {
            serifManager.EnableUpSerif("これ以上混ぜる必要はなさそうだな", "takahiro");
        }
        //牛乳も苺も入れてない
        else if (!isInMilk && !isInStraberry)
        {
            serifManager.EnableUpSerif("このまま回すのは危ないな", "takahiro");
        }
        //苺のみ
        else if (!isInMilk && isInStraberry)
        {
            serifManager.EnableUpSerif("いちごだけで回してもな…", "takahiro");
        }
        else
        {
            // Reached only when the cord is in, the outlet is on, nothing is mixed yet and milk is
            // inside, with or without strawberry. Each press here toggles the mixer on or off.
            if (isOnMixer)
            {
                StopMixing();
                isOnMixer = false;
                AudioController.Stop("mixer_se1");
            }
            else
            {
                StartMixing();
                isOnMixer = true;
                AudioController.Play("mixer_se1");
            }
        }
    }

    /// <summary>
    /// ミキサー起動
    /// </summary>
    private void StartMixing()
    {
        // Once isMixed is set, both StartMixing and StopMixing return at once, so the finished
        // drink's sprites and the lamp are left as they are.
        if (isMixed)
            return;

        //パイロットランプ点灯
        MyException.Show(mixerLamp);

        //牛乳だけ
        if (isInMilk && !isInStraberry)
        {
            MixingMilk();
        }
        else if (!isInMilk && isInStraberry)
        {
            serifManager.EnableUpSerif("いちごだけ混ぜてもな…", "takahiro");
        }
        //苺牛乳
        else if (isInMilk && isInStraberry)
        {
            MixingMilkAndStrawberry();
        }
    }

    /// <summary>
    /// ミキサー停止
    /// </summary>
    private void StopMixing()
    {
        if (isMixed)
            return;

        //パイロットランプ消灯
        MyException.Hide(mixerLamp);

        //牛乳だけ
        if (isInMilk && !isInStraberry && isOnMixer)
        {
            StopMixingMilk();
        }
        else if (isInMilk && isInStraberry && isOnMixer)
        {
            StopMixingStrawberryMilk();
        }
    }

    /// <summary>
    /// ミキサーへ材料を入れる
    /// </summary>
    private void SetMaterial()
    {
        // The lid can't be used while the mixer runs. After mixing it opens the hint instead,
        // first closing an item close-up if gimmicItemUpFlg is set.
        if (isOnMixer)
        {
            serifManager.EnableUpSerif("今フタを開けるのは危ない！", "takahiro");
            return;
        }

        //ミキサー完成
        if (isMixed)
        {
            if (btnManager.gimmicItemUpFlg)
                btnManager.GimmicItemClose();

            btnManager.GimmicAction("UpHint");
            return;
        }
        else
        {
            // Milk is tried before strawberry, so when both are held, one tap puts both in: the
            // milk sprite shows first, then ShowCaseStrawberry sees isInMilk and uses
            // strawberry[1].
            PutMilkInMixer();
            PutStraberryInMixer();
        }
    }

    /// <summary>
    /// 牛乳をミキサーに入れる
    /// </summary>
    private void PutMilkInMixer()
    {
        // The isInMilk guard makes this a one-time step. On success the milk and mixer views are
        // disabled and item 5 is granted in their place.
        if (isInMilk)
            return;

        if (itemManager.UseItemCheck("milk_up", false))
        {
            itemManager.UseItemViewDisable("milk_up");
            itemManager.UseItemViewDisable("mixer");
            itemManager.ItemGet(5);

            ShowCaseMilk();
            isInMilk = true;
        }
    }

    /// <summary>
    /// 牛乳をミキサーに入れた時用の表示
    /// </summary>
    private void ShowCaseMilk()
    {
        //苺入ってる
        if (isInStraberry)
        {
            // Strawberry went in first, so its milk-free sprite strawberry[0] is swapped for the
            // with-milk sprite strawberry[1] while the milk fades in.
            if (strawberry[0].gameObject.activeSelf)
                strawberry[0].gameObject.SetActive(false);

            StartCoroutine(MyEffect.GoAlpha_tk2d_255(milkAndStrawberry[0], 0.3f, () =>
            {
            }));

            StartCoroutine(MyEffect.GoAlpha_tk2d_255(strawberry[1], 0.3f, () =>
            {
            }));
        }
        else
        {
            StartCoroutine(MyEffect.GoAlpha_tk2d_255(milkAndStrawberry[0], 0.3f, () =>
            {
            }));
        }
    }

    /// <summary>
    /// すり苺をミキサーに入れる
    /// </summary>
    private void PutStraberryInMixer()
    {
        if (isInStraberry)
            return;

        if (itemManager.UseItemCheck("sustrawberry", false))
        {
            itemManager.UseItemViewDisable("sustrawberry");
            ShowCaseStrawberry();

            isInStraberry = true;
        }
    }

    /// <summary>
    /// 苺をミキサーに入れた時用の表示
    /// </summary>
    private void ShowCaseStrawberry()
    {
        //牛乳入ってる
        if (isInMilk)
        {
            StartCoroutine(MyEffect.GoAlpha_tk2d_255(strawberry[1], 0.3f, () =>
            {
            }));
        }
        else
        {
            StartCoroutine(MyEffect.GoAlpha_tk2d_255(strawberry[0], 0.3f, () =>
            {
            }));
        }
    }

    /// <summary>
    /// 牛乳を混ぜる
    /// </summary>
    private void MixingMilk()
    {
        // Milk-only mixing fades the still milk sprite out over 0.6 s, fades the moving milk
        // sprite in over 0.3 s and plays MilkAnime. StopMixingMilk reverses these steps.
        StartCoroutine(MyEffect.GoAlpha_tk2d_0(milkAndStrawberry[0], 0.6f, () =>
        {
        }));

        StartCoroutine(MyEffect.GoAlpha_tk2d_255(milkAndStrawberry[1], 0.3f, () =>
        {
        }));

        mixerAnime[0].Play("MilkAnime");
    }

    /// <summary>
    /// 牛乳を回してるのを止める
    /// </summary>
    private void StopMixingMilk()
    {
        btnManager.EnableDefence();
    
        // Touch defence stays on until this 0.6 s fade-out completes; only then is it turned off
        // and the milk animation stopped.
        StartCoroutine(MyEffect.GoAlpha_tk2d_0(milkAndStrawberry[1], 0.6f, () =>
        {
            btnManager.DisableDefece();
            mixerAnime[0].Stop();
        }));

        StartCoroutine(MyEffect.GoAlpha_tk2d_255(milkAndStrawberry[0], 0.3f, () =>
        {
        }));
    }

    /// <summary>
    /// 苺を混ぜた時の状態にする
    /// </summary>
    private void CaseMixingStraberry()
    {
        
    }

    /// <summary>
    /// 苺牛乳を混ぜる
    /// </summary>
    private void MixingMilkAndStrawberry()
    {
        // Fades out the strawberry and both milk sprites and fades in milkAndStrawberry[2]. When
        // that fade ends, the milk animation stops, defence is turned off, the "mixer1" view is
        // disabled and item 6 is granted, while the strawberry animation keeps running.
        btnManager.EnableDefence();
        mixerAnime[0].Play("MilkAnime");
        mixerAnime[1].Play("strawberryAnime");

        //苺見えなくする
        StartCoroutine(MyEffect.GoAlpha_tk2d_0(strawberry[1], 0.6f, () =>
        {
        }));

        //牛乳見えなく
        StartCoroutine(MyEffect.GoAlpha_tk2d_0(milkAndStrawberry[0], 0.6f, () =>
        {
        }));

        StartCoroutine(MyEffect.GoAlpha_tk2d_0(milkAndStrawberry[1], 0.6f, () =>
        {
        }));

        //苺牛乳見せる
        StartCoroutine(MyEffect.GoAlpha_tk2d_255(milkAndStrawberry[2], 0.3f, () =>
        {
            mixerAnime[0].Stop();
            btnManager.DisableDefece();

            itemManager.UseItemViewDisable("mixer1");
            itemManager.ItemGet(6);
        }));
    }

    /// <summary>
    /// 苺牛乳を回してるのを止める
    /// </summary>
    private void StopMixingStrawberryMilk()
    {
        btnManager.EnableDefence();

        // isMixed is only set in this callback, once the 0.6 s fade ends, so the mixer counts as
        // finished only after the spinning drink has faded away and the still drink
        // milkAndStrawberry[3] has been shown.
        StartCoroutine(MyEffect.GoAlpha_tk2d_0(milkAndStrawberry[2], 0.6f, () =>
        {
            isMixed = true;
            mixerAnime[1].Stop();
            btnManager.DisableDefece();
        }));

        StartCoroutine(MyEffect.GoAlpha_tk2d_255(milkAndStrawberry[3], 0.3f, () =>
        {
        }));
    }

    /// <summary>
    /// 極小ランプを光らせる場所に案内する
    /// </summary>
    private void WhereToFlasn()
    {
        // Runs at most once: the first left or right arrow press while stateNo is 5 flashes the
        // information light, and isFlashed blocks any later call.
        if (isFlashed)
            return;

        if (btnManager.stateNo == 5)
        {
            uiManager.FlashInformationLight(uiManager.informationLight);
            isFlashed = true;
        }
    }

    /// <summary>
    /// テンキーをいじったときの動作
    /// </summary>
    private void OperateTenkey(Transform _hit)
    {
        // Skips the nine characters of "TenkeyBtn", so "TenkeyBtn3" gives index 3. The index has
        // to be between 0 and 4 to fit tapCount.
        int tenkeyNumberNo = int.Parse(_hit.name.Substring(9));
        tapCount[tenkeyNumberNo]++;

        // Wraps the digit after 9: a button at 9 goes to 10 and is reset to 0, so the sprite name
        // always runs from "t_0" to "t_9".
        if (tapCount[tenkeyNumberNo] == 10)
        {
            tapCount[tenkeyNumberNo] = 0;
        }

        tenkeyNumber[tenkeyNumberNo].SetSprite("t_" + tapCount[tenkeyNumberNo]);
        AnswerChecker();
    }

    /// <summary>
    /// 123で5年生の番号
    /// </summary>
    private void AnswerChecker()
    {
        // SequenceEqual checks all five digits in order, so the buttons must read 1, 5, 3, 6, 9
        // from index 0 to 4. For example, button 0 needs one tap and button 4 needs nine, counted
        // from 0.
        if (answer.SequenceEqual(tapCount))
            Match();
    }

    /// <summary>
    /// 123でのテンキー正解
    /// </summary>
    private void Match()
    {
        // Turns off the tenkey and all of its buttons, so tapCount can no longer change, and turns
        // on the shelf collider that was blocked until now.
        tenkey.collider.enabled = false;
        oneRoomShelf.collider.enabled = true;
        serifManager.OpenTenkeySerif();
        DisableTenkeyBtnCollider();
    }

    /// <summary>
    /// テンキーのボタン非表示
    /// </summary>
    private void DisableTenkeyBtnCollider()
    {
        for (int i = 0; i < tenkeyBtn.Length; i++)
        {
            tenkeyBtn[i].collider.enabled = false;
        }
    }

    /// <summary>
    /// 写真取得
    /// </summary>
    private void GetPicture(Transform _hit)
    {
        MyException.SetActive(_hit, false);
        itemManager.ItemGet(1);
        btnManager.GimmicItemAction("photo_st6");
        // Recorded so that SetCharactorsSerif only checks for the photo after it has been picked
        // up.
        isGetPicture = true;
    }

    /// <summary>
    /// キャラクターのタップしたときの動作
    /// </summary>
    private void SetCharactorsSerif(Transform _hit)
    {
        // Taps on the character do nothing while Flag["会話"] is set or a text window is open.
        if (flagManager.Flag["会話"] || serifManager.isActiveTextWindow)
            return;

        //写真使用
        if (isGetPicture && itemManager.UseItemCheck("photo_st6", false))
        {
            itemManager.UseItemViewDisable("photo_st6");
            kaede.SetFace("smile_0");
            ClearSerif();
            _hit.collider.enabled = false;
        }
        //りんご使用
        else if (isGetApple && itemManager.UseItemCheck("apple", false))
        {
            itemManager.UseItemViewDisable("apple");
            // Records that love item 5 was handed over; that same item number is what
            // LoveItemSetter checks to hide the background apple.
            flagManager.SetLoveItemHandedFlag(5);

            serifManager.EnableUpSerif(serifManager.Serif["好感度Upセリフ"], "kaede");
            kaede.SetFace("smile_0");
        }
        else
        {
            RandomSerif();
        }
    }
    
    /// <summary>
    /// キャラクターの声をランダムに設定
    /// </summary>
    private void RandomSerif()
    {
        // Picks a number from 0 to 4. If it repeats the last one, the method calls itself and
        // draws again, so two taps in a row never show the same index.
        int ran = Random.Range(0, 5);

        if (preRandomNo == ran)
        {
            RandomSerif();
            return;
        }
        preRandomNo = ran;

        RandomNoByFace(ran);
        serifManager.EnableUpSerif(serifManager.Serif["楓ランダム_" + ran], "kaede");
    }

    /// <summary>
    /// ステージクリア後に回想テキストを登録
    /// </summary>
    private void SetRecollectionText()
    {
        isSetRecollectionText = true;
        uiManager.SetRecollectionText(serifManager.Serif["回想"]);
    }

    /// <summary>
    /// 表情の設定
    /// </summary>
    private void RandomNoByFace(int _no)
    {
        // Only indexes 0, 1 and 2 change the face; 3 and 4 leave the current expression as it is.
        if (_no == 0)
            kaede.SetFace("smile_0");
        else if (_no == 1)
            kaede.SetFace("kyouki_1");
        else if (_no == 2)
            kaede.SetFace("kyouki_ase");
    }

    /// <summary>
    /// クリア前セリフ
    /// </summary>
    private void ClearSerif()
    {
        // Looks up the text by "クリアSerif" plus the step number. Step 0 opens the solo window with
        // the advance button and sets clearTalking, so that TouchAction2D sends later advances
        // here. Step 1 removes the advance button and sets clearFlag, so that "WordsClose" starts
        // StageClear.
        serifManager.EnableUpSerif(serifManager.Serif["クリアSerif" + clearSerifCount], "kaede");

        if (clearSerifCount == 0)
        {
            clearTalking = true;
            serifManager.EnableSerif("solo", string.Empty);
            serifManager.SetNamePlate("kaede");
            serifManager.EnabledAdbanceBtn();
        }
        else if (clearSerifCount == 1)
        {
            serifManager.DisabledAdbanceBtn();
            clearFlag = true;
        }

        clearSerifCount++;
    }

    private void KaedeConversation()
    {
        // Step 0 opens the solo window and sets isKaedeConversation, step 1 changes the face and
        // hides the name plate, and step 2 ends the talk and sets Flag["楓会話終了"]. Step 2 returns
        // before the increment, so the count stays at 2.
        serifManager.SetText(serifManager.Serif["楓会話0_" + kaedeConversationCount]);

        if (kaedeConversationCount == 0)
        {
            serifManager.EnableSerif("solo", string.Empty);
            serifManager.EnabledAdbanceBtn();
            isKaedeConversation = true;
        }
        else if (kaedeConversationCount == 1)
        {
            kaede.SetFace("smile_0");
            serifManager.HideNamePlate();
        }
        else if (kaedeConversationCount == 2)
        {
            serifManager.SetNamePlate("takahiro");
            serifManager.DisabledAdbanceBtn();

            isKaedeConversation = false;
            flagManager.Flag["楓会話終了"] = true;
            return;
        }

        kaedeConversationCount++;
    }
    
    /// <summary>
    /// アイテムほかのセリフ
    /// </summary>
    private void ItemPictureSerif()
    {
        // The remaining helpers each show one fixed line from serifManager.Serif, said by either
        // "takahiro" or "kaede".
        serifManager.EnableUpSerif(serifManager.Serif["写真5"], "takahiro");
    }

    private void HowToSerif()
    {
        serifManager.EnableUpSerif(serifManager.Serif["どうしたら"], "takahiro");
    }

    private void UpLovePointSerif()
    {
        serifManager.EnableUpSerif(serifManager.Serif["好感度Upセリフ"], "takahiro");
    }

    private void MixerSerif()
    {
        serifManager.EnableUpSerif(serifManager.Serif["ミキサーだ"], "takahiro");
    }

    private void MemoSerif()
    {
        serifManager.EnableUpSerif(serifManager.Serif["メモ"], "takahiro");
    }

    private void StrawberrySerif()
    {
        serifManager.EnableUpSerif(serifManager.Serif["苺だ"], "takahiro");
    }

    private void MilkSerif()
    {
        serifManager.EnableUpSerif(serifManager.Serif["牛乳だ"], "takahiro");
    }

    private void StrawMilkSerif()
    {
        serifManager.EnableUpSerif(serifManager.Serif["いちごミルクだ"], "takahiro");
    }

    private void AppleSerif()
    {
        serifManager.EnableUpSerif(serifManager.Serif["りんごだ"], "takahiro");
    }
}
