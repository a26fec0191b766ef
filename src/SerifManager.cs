/*
 * Runs the dialogue window in two modes: a flagged conversation, opened by EnableSerif and closed
 * by DisableSerif, which sets the "会話" flag and protects the item box, and a flagless text window,
 * opened by EnableUpSerif and tracked by isActiveTextWindow. Both modes hide the normal buttons
 * and show the close button. Closing restores at most one group of buttons, checked in a fixed
 * priority order. Start looks up the other managers by object name, except in the BadEnd, TrueEnd
 * and Archive scenes.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class SerifManager : Singleton<SerifManager>
{
    /// <summary>
    /// Assigned in Start by GameObject.Find, so the scene must contain objects with these exact
    /// names.
    /// </summary>
    public BtnManager btnManager;
    public FlagManager flagManager;
    public ItemManager itemManager;
    public UIManager uiManager;
 
    public Dictionary<string, string> Serif = new Dictionary<string, string>();
 
    public GameObject words;
    public GameObject wordsCollider;
    public UISprite namePlate;
    public UILabel wordsText;
 
    /// <summary>
    /// True while the flagless window is open; ShowTextWindow and DisableSerif read it to tell that
    /// mode apart from the "会話" flag.
    /// </summary>
    public bool isActiveTextWindow = false;
 
    private string sceneName;
 
    void Awake()
    {
        // A second SerifManager removes only its own component and keeps its GameObject.
        if (this != SerifManager.Instance)
        {
            Destroy(this);
            return;
        }
    }
 
    void Start ()
    {
        sceneName = Application.loadedLevelName;
 
        // In these scenes the references keep whatever the inspector assigned, and wordsCollider
        // is left unchanged.
        if(sceneName == "BadEnd"){ return; }
        if(sceneName == "TrueEnd"){ return; }
        if(sceneName == "Archive"){ return; }
 
       btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
       flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
       wordsCollider = GameObject.Find("WordsCollider");
       itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
       uiManager = UIManager.Instance;
       wordsCollider.collider.enabled = false;
    }
 
    //たかひろの独り言会話
    public void CommonActionSerif()
    {
    }
 
    //特定安定、テンキー開く独り言
    public void OpenTenkeySerif()
    {
        EnableUpSerif("開いたみたいだ", "takahiro");
    }
 
    // セリフ表示
    public void SetText(string _text) { wordsText.text = _text; }
 
    //会話開始分
    //-- たかひろの場合は_numberPeopleの挿入無し ============
    public void EnableSerif(string _numberPeople = "solo", string _namePlate = "")
    {
        // DisableSerif checks this flag first, so a conversation opened here must be closed
        // through DisableSerif.
        flagManager.Flag["会話"] = true;
        itemManager.EnableItemBoxProtect();
 
        words.SetActive(true);
        wordsCollider.collider.enabled = true;
 
        // "solo" always shows the takahiro plate and "pear" shows _namePlate; any other value only
        // logs, leaving the previous plate in place.
        if(_numberPeople == "solo")
        {
            SetNamePlate("takahiro");
        }else if(_numberPeople == "pear"){
            SetNamePlate(_namePlate);
        }else{
            Debug.Log("独り言か、会話か正常に設定できてないよ(スペルミス等確認)");
        }
 
        // 会話時に閉じるの表示
        btnManager.wordsClose.SetActive(true);
 
        // 他ボタン無効
        for (int i=0; i<btnManager.btn.Length; i++)
        {
            // Every active button is hidden here; DisableSerif turns back on only the ones its
            // branch chooses.
            if (btnManager.btn[i].activeSelf)
            {
                btnManager.btn[i].SetActive(false);
            }
        }
    }
 
    //名前バーの表示
    public void ShowNamePlate()
    {
        if(!namePlate.gameObject.activeSelf) namePlate.gameObject.SetActive(true);
    }
    //名前バーの非表示
    public void HideNamePlate()
    {
        if(namePlate.gameObject.activeSelf) namePlate.gameObject.SetActive(false);
    }
    //名前バーの差し替え
    public void SetNamePlate(string _name = "takahiro")
    {
        ShowNamePlate();
        // For example, "takahiro" selects the sprite "chara_frame_takahiro".
        namePlate.spriteName = "chara_frame_"+_name;
    }
 
    //会話フラグを使わない会話
    public void EnableUpSerif(string _text = "", string _name = "takahiro")
    {
        isActiveTextWindow = true;
 
        // Unlike EnableSerif, this path sets neither the flag nor wordsCollider.
        if(!words.activeSelf) words.SetActive(true);
 
       btnManager.DisableBtns();
 
        btnManager.wordsClose.SetActive(true);
 
       // With empty text the window opens but keeps its previous text and name plate.
       if(_text == string.Empty) return;
 
        SetText(_text);
        SetNamePlate(_name);
    }
 
    //会話フラグを使わない会話ウィンドウの表示
    public void ShowTextWindow()
    {
        //会話の続行
        if(flagManager.Flag["会話"] || isActiveTextWindow)
        {
            words.SetActive(true);
            wordsCollider.collider.enabled = true;
        }
 
        // The close button is shown only while the advance button is hidden, so the two never
        // appear together here.
        if((flagManager.Flag["会話"] || isActiveTextWindow) && !btnManager.wordsAdbance.activeSelf) btnManager.wordsClose.SetActive(true);
    }
 
    //会話フラグを使わない会話ウィンドウの非表示
    public void HideTextWindow()
    {
        if(words.gameObject.activeSelf)
        {
            words.gameObject.SetActive(false);
            wordsCollider.collider.enabled = false;
        }
    }
 
    //キー入力対応
    public void EnabledAdbanceBtn()
    {
        // Swaps the close and advance buttons; DisabledAdbanceBtn below swaps them back.
        btnManager.wordsClose.SetActive(false);
        btnManager.wordsAdbance.SetActive(true);
    }
    public void DisabledAdbanceBtn()
    {
        btnManager.wordsClose.SetActive(true);
        btnManager.wordsAdbance.SetActive(false);
    }
 
 
 
    //会話終了分============
    public void DisableSerif()
    {
        if(flagManager.Flag["会話"])//通常の会話 他流用の可能性あり
        {
            flagManager.Flag["会話"] = false;
 
            words.SetActive(false);
            btnManager.wordsClose.SetActive(false);
            wordsCollider.collider.enabled = false;
 
            // アイテムバーをDefalt位置に戻す
            itemManager.DisableItemBoxProtect();
 
            // Each early return means only one group comes back: btn[4], otherwise btn[2] with its
            // collider and sprite, otherwise btn[0] and btn[1].
            if(btnManager.btn[4].activeSelf == false && btnManager.gimmicItemUpFlg)
            {
                btnManager.btn[4].SetActive(true);
                print("testMove ====== 1");
                return;
            }
 
            if(btnManager.btn[2].activeSelf == false && btnManager.gimmicUpFlg)
            {
                btnManager.btn[2].SetActive(true);
                btnManager.btn[2].collider2D.enabled = true;
                btnManager.btnSprite[2].enabled = true;
                print("testMove ====== 2");
                return;
            }
 
            // 第２ステージ用処理
            if(btnManager.nowStage == 1 && !flagManager.Flag["楓会話終了"]) return;
 
            // 会話終了後のプレイヤー操作の処理
            if(btnManager.btn[0].activeSelf == false) btnManager.btn[0].SetActive(true);
            // With the flag already false, the branch below closes only the flagless window.
            if(btnManager.btn[1].activeSelf == false) btnManager.btn[1].SetActive(true);
        }else if(isActiveTextWindow){
            DisableUpSerif();
        }
    }
 
    public void DisableUpSerif()
    {
        // Does nothing if the window is already hidden, and isActiveTextWindow then stays as it
        // was.
        if(words.activeSelf)
        {
            words.SetActive(false);
            wordsCollider.collider.enabled = false;
            isActiveTextWindow = false;
 
            if(btnManager.btn[4].activeSelf == false && btnManager.gimmicItemUpFlg)
            {
                btnManager.btn[4].SetActive(true);
                return;
            }
 
            if(btnManager.btn[2].activeSelf == false && btnManager.gimmicUpFlg)
            {
                btnManager.btn[2].SetActive(true);
                btnManager.btn[2].collider2D.enabled = true;
                btnManager.btnSprite[2].enabled = true;
                //アイテム使えません
                if(uiManager.isShowInputForm)
                {
                    // btn[2] is passed to MyException.InVailCollider only while the input form is
                    // showing.
                    MyException.InVailCollider(btnManager.btn[2]);
                }
            }
        }
    }
}
