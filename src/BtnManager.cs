/*
 * Dispatches button touches for the stage scenes and the archive scene by the touched object's
 * name. It rotates seven room backgrounds through a centre slot, opens close-up gimmick and item
 * views by moving a named child to a fixed spot, and toggles the menu and recollection overlays.
 * Which buttons are visible is re-derived by BtnSetter from the shared stateNo, gimmicUpFlg and
 * gimmicItemUpFlg together with flagManager's flags. Gimmick and item views also swap ad banners
 * through AdManager.
 */
using UnityEngine;
using System.Collections;

public class BtnManager : Singleton<BtnManager> {

    // flag参照
    public FlagManager flagManager;
    public SerifManager serifManager;
    public UIManager uiManager;
    public GameObject gameManager;
    public ItemManager itemManager;
    public StageManager stageManager;
    [SerializeField]
    AdManager AM;

    /// <summary>
    /// Parsed from the scene name after its first two characters, e.g. "st12" gives 12.
    /// </summary>
    public int nowStage;

    // ボタン類の配列
    public GameObject[] btn;
    public UISprite[] btnSprite;
    public GameObject menu;
    public GameObject menuCollider;
    public GameObject wordsCollider;
    public tk2dSprite btnMenu;
    private GameObject bg0;

    public tk2dSprite recollectionBtn;

    /// <summary>
    /// True while a gimmick close-up is open; it stays true while an item view covers it.
    /// </summary>
    public bool gimmicUpFlg;
    public string gimmicUpName;
    /// <summary>
    /// Open-gimmick history; slot 0 is never written because RegisterGimmicUp increments before
    /// storing.
    /// </summary>
    string[] registerGimmicUpName = new string[3];
    public int gimmicUpCount;
    int gimmicChildNum;
    GameObject[] gimmicChild;
    GameObject gimmic;
    GameObject gimmicNowChoice;
    Vector3[] gimmicChildPos;

    public bool gimmicItemUpFlg;
    public string gimmicItemUpName;
    int gimmicItemChildNum;
    GameObject[] gimmicItemChild;
    GameObject gimmicItem;
    GameObject gimmicItemNowChoice;
    Vector3[] gimmicItemChildPos;



    public GameObject[] stageSet;
    public Vector3[] stagePos;
    public int stageState;
    /// <summary>
    /// Current room index 0 to 6; room 1 is skipped by the arrows and shows the return button
    /// instead.
    /// </summary>
    public int stateNo;
    int prevStageState;
    Vector3 tempCenterPos;
    public GameObject words;
    public GameObject wordsClose;
    public GameObject wordsAdbance;
    public GameObject wordsInput;
    public GameObject btnAnswer;
    public GameObject btnNoAnswer;
    public UILabel wordsText;
    public UIInput wordsInputValue;
    UISprite wordsCharaLeft;
    UISprite wordsCharaRight;
    UISprite btnLeft;
    string beforeScene;
    public GameObject defenceCollier;
    public GameObject uIDefenceCollider;
    tk2dSprite placeName;
    public bool admode;

    string sceneName;
    bool failGetStageNo;

    void Awake() {

        if (PlayerPrefs.GetString("adEnable") == "adon") admode = true;
        else admode = false;
       
        // Read in Awake so Start can branch on it before anything else runs.
        sceneName = Application.loadedLevelName;
    }

	IEnumerator Start () {
      
        if (AM == null)
            AM = GameObject.Find("Ad").GetComponent<AdManager>();

        // The archive scene has no rooms or gimmicks, so only the buttons are set up and the rest
        // of Start is skipped.
        if (sceneName == "Archive") {
            ArchiveStart();
          
            yield break;
        }

        nowStage = int.Parse(Application.loadedLevelName.Substring(2));

        gimmic = GameObject.Find("Gimmic");
        gimmicItem = GameObject.Find("GimmicItem");

        menuCollider = GameObject.Find("MenuCollider");
        wordsCollider = GameObject.Find("WordsCollider");


        // ボタンの参照
        btn = new GameObject[6];
        btnSprite = new UISprite[6];
        // Rooms are found as BG0 to BG6; all seven must exist, and BG0's position becomes the
        // centre slot every StageMove places the new room into.
        stageSet = new GameObject[7];
        stagePos = new Vector3[7];
        stageState = 0;
        for(int i = 0; i < stageSet.Length; i++){
            stageSet[i] = GameObject.Find("BG" + i);
            stagePos[i] = stageSet[i].transform.localPosition;
        }
        tempCenterPos = stageSet[0].transform.position;
        Constans.Stage.SetStageState(0);
        btn[0] = GameObject.Find("BtnLeft");
        btn[1] = GameObject.Find("BtnRight");
        btn[2] = GameObject.Find ("BtnClose");
        btn[3] = GameObject.Find("BtnReturn");
        btn[4] = GameObject.Find ("BtnClose2");
        btn[5] = GameObject.Find ("BtnRecollectionClose");
        for(int i = 0; i < btn.Length; i++){
            btnSprite[i] = btn[i].GetComponent<UISprite>();
        }
        //非表示ボタンの非表示
        for(int i = 0; i < btn.Length; i++){
            if(i == 0 || i == 1){
                continue;
            }
            btn[i].SetActive(false);
        }
        words = GameObject.Find("Words");
        wordsClose = GameObject.Find ("WordsClose");
        wordsAdbance = GameObject.Find ("WordsAdbance");
        wordsText = GameObject.Find ("WordsText").GetComponent<UILabel>();
        wordsClose.SetActive(false);
        wordsAdbance.SetActive(false);
        words.SetActive(false);

        //ギミック配置の数と名前の初期化
        gimmicUpName = string.Empty;
        gimmicChildNum = gimmic.transform.childCount;
        gimmicChild = new GameObject[gimmicChildNum];
        // Original positions are stored so each close-up can put its child back.
        gimmicChildPos = new Vector3[gimmicChildNum];
        for(int i = 0; i < gimmicChildNum; i++){
            gimmicChild[i] = gimmic.transform.GetChild(i).gameObject;
            gimmicChildPos[i] = gimmicChild[i].transform.position;
        }

        //アイテムギミック配置の数と名前の初期化
        gimmicItemUpName = string.Empty;
        gimmicItemChildNum = gimmicItem.transform.childCount;
        gimmicItemChild = new GameObject[gimmicItemChildNum];
        gimmicItemChildPos = new Vector3[gimmicItemChildNum];
        for(int i = 0; i < gimmicItemChildNum; i++){
            gimmicItemChild[i] = gimmicItem.transform.GetChild(i).gameObject;
            gimmicItemChildPos[i] = gimmicItemChild[i].transform.position;
        }
        
        // The menu stays active for the first 0.1 s and is hidden afterwards.
        yield return new WaitForSeconds(0.1f);
        menu.SetActive(false);
        
    }


    /// <summary>
    /// Looks up only the buttons, so words, wordsClose and wordsAdbance must already be assigned
    /// for this scene.
    /// </summary>
    void ArchiveStart() {

        // ボタンの参照
        btn = new GameObject[6];
        btnSprite = new UISprite[6];
       
        btn[0] = GameObject.Find("BtnLeft");
        btn[1] = GameObject.Find("BtnRight");
        btn[2] = GameObject.Find("BtnClose");
        btn[3] = GameObject.Find("BtnReturn");
        btn[4] = GameObject.Find("BtnClose2");
        btn[5] = GameObject.Find("BtnRecollectionClose");
      
        for (int i = 0; i < btn.Length; i++) {
            btnSprite[i] = btn[i].GetComponent<UISprite>();

        }
      
        for (int i = 0; i < btn.Length; i++) {

            btn[i].SetActive(false);

        }
     
        wordsClose.SetActive(false);
        wordsAdbance.SetActive(false);
        words.SetActive(false);
    }

    public void BtnAction(Transform _hit){
        
        string str = _hit.name;

        // Checks run in order and the length tests fail fast: "UseItem3" uses item 3, "Item7" or
        // "Item12" gets that item, and for "Gimmic" names the character after the prefix is
        // dropped, e.g. "Gimmic_box" opens "box".
        if(str.Length == 8 && str.Substring(0, 7) == "UseItem"){
            itemManager.UseItem(int.Parse(str.Substring(7)));
        }else if((str.Length == 5 || str.Length == 6) && str.Substring(0, 4) == "Item"){
            itemManager.ItemGet(int.Parse(str.Substring(4)));
        }else if(str.Length == 7 && str == "BtnMenu"){
            AudioController.Play("item_on");
            MenuDisp(true);
        }else if(str.Length == 9 && str == "MenuClose"){
            AudioController.Play("item_off");
            MenuDisp(false);
        }else if(str.Length >= 7 && str.Substring(0, 6) == "Gimmic"){
            GimmicAction(str.Substring(7));
        } else if (_hit.name == "GoUpToLivingDoor") {
            // Room 1 is reached only this way, and BtnReturn leaves it for room 0.
            OptionalRroomToMove(stateNo, 1);

        } else if (_hit.name == "btn_recollection") {
            OpenRecollection();
        }

    }

    // 2D版
    public void BtnAction2D(Transform _hit){
        
        string str = _hit.name;

        if(str.Length == 7 && str == "BtnLeft"){
            ArrowMove("Left");
        }else if(str.Length == 8 && str == "BtnRight"){
            ArrowMove("Right");
        }else if (str.Length == 9 && str == "BtnReturn"){
            OptionalRroomToMove(stateNo, 0);
            AudioController.Play("move_se");
        }else if (str.Length == 8 && str == "BtnClose"){
            // An active TV is switched off before the gimmick view closes.
            if(uiManager.isOnTv){
                uiManager.TvSwtich();
            }
            AudioController.Play("item_off");
            GimmicClose();
        }else if (str.Length == 9 && str == "BtnClose2"){
            AudioController.Play("item_off");
            GimmicItemClose();
        }else if (str.Length == 10 && str == "WordsClose"){
            AudioController.Play("item_off");
            serifManager.DisableSerif();
            BtnSetter();
        }else if(_hit.name == "BtnRecollectionClose"){
            CloseRecollection();
        } else if (str == "WordsAdbance") {
            AudioController.Play("move_se");

        } else if (str.Length == 7 && str == "BtnBack") {
            AudioController.Play("item_off");
            // The item box is saved before the scene changes to "st1".
            gameManager.SendMessage("SaveItemBox");
            uiManager.SeceneChange("st1");
    
        } else if (str.Length == 12 && str == "BtnMenuClose") {
            AudioController.Play("item_off");
            MenuDisp(false);
        }
    }

    void OpenRecollection(){
        AudioController.Play("item_on");
        // The "回想" flag stays true while the recollection is open; MenuDisp reads it to reopen the
        // recollection after the menu closes.
        flagManager.Flag["回想"] = true;
        defenceCollier.collider.enabled = true;
        uiManager.EnableRecollection();
        serifManager.HideTextWindow();
        DisableBtns();
        MyException.SetActive(recollectionBtn, false);
        btn[5].gameObject.SetActive(true);
    }
    void CloseRecollection(){
        AudioController.Play("item_off");
        flagManager.Flag["回想"] = false;
        defenceCollier.collider.enabled = false;
        uiManager.DisableRecollection();
        serifManager.ShowTextWindow();
        // MenuDisp(false) re-derives the visible buttons for the current gimmick, item and
        // conversation state.
        MenuDisp(false);
        if(serifManager.isActiveTextWindow){
            HideArrowBtns();
        }
        MyException.SetActive(recollectionBtn, true);
        btn[5].gameObject.SetActive(false);
    }

    /// <summary>
    /// Rooms form a ring 0 to 6 with room 1 skipped: Right from 6 wraps to 0 and from 0 jumps to 2;
    /// Left from 0 wraps to 6 and from 2 jumps to 0.
    /// </summary>
    public void ArrowMove(string Vectol){
    
        AudioController.Play("move_se");

        int preStateNo = Constans.Stage.GetStageState();

        if (Vectol == "Right") {

            stateNo = preStateNo + 1;

            if (stateNo == 7) {
                stateNo = 0;
            }

            if (stateNo == 1) {
                stateNo = 2;
            }

            BtnSetter();
            uiManager.SetRoomName();

        } else if (Vectol == "Left") {
            stateNo = preStateNo - 1;

            if (stateNo == -1) {
                stateNo = 6;
            }

            if (stateNo == 1) {
                stateNo = 0;
            }

            BtnSetter();
            uiManager.SetRoomName();
        }

        // BtnSetter and SetRoomName run again once the new state is stored and the rooms have
        // moved.
        Constans.Stage.SetStageState(stateNo);
        stageState = Constans.Stage.GetStageState();
        StageMove(preStateNo);
        uiManager.SetRoomName();
        BtnSetter();

    }

    /// <summary>
    /// _preRoomNo must be the room now in the centre slot, because StageMove swaps it out.
    /// </summary>
    public void OptionalRroomToMove(int _preRoomNo, int _stateNo) {

        AudioController.Play("move_se");

        prevStageState = _preRoomNo;
        stateNo = _stateNo;

        Constans.Stage.SetStageState(stateNo);
        stageState = Constans.Stage.GetStageState();

        StageMove(prevStageState);
        BtnSetter();
        uiManager.SetRoomName();

    }


    public void DisableBtns(){
        for(int i = 0; i < btn.Length; i++){

            if(btn[i].activeSelf){
                btn[i].SetActive(false);
            }

        }

        if(wordsClose.activeSelf){
            wordsClose.SetActive(false);
        }
    }

    public void HideArrowBtns() {
        for(int i = 0; i < 2; i++){
            btn[i].gameObject.SetActive(false);
        }
    }

    public void BtnSetter(){

        // Arrows appear only with no close-up open; room 1 shows the return button and hides the
        // arrows.
        if(gimmicUpFlg == false && gimmicItemUpFlg == false){
            ShowMoveArrowBtn();
        }

        if(stateNo == 1){
            EnableReturnBtn();
        }else{ 
            DisableReturnBtn();
        }
    }

    void ShowMoveArrowBtn() {
        // In stage 1 and stage 10 the arrows stay hidden until the matching flag is set.
        if (nowStage == 1 && flagManager.Flag["楓会話終了"] == false) {
            return;

        }
        if (nowStage == 10 && flagManager.Flag["st10楓会話終了"] == false) {

            return;
        }
        if (btn[0].activeSelf == false) {
            btn[0].SetActive(true);
        }
        if (btn[1].activeSelf == false) {//画像状態で無効になっているのをONにしているだけ
            btn[1].SetActive(true);
        }
    }

    void EnableReturnBtn() {
        // Room 1 has no arrows, so they are hidden whenever the return button is shown.
        if (btn[3].activeSelf == false && gimmicUpFlg == false && gimmicItemUpFlg == false) {
            btn[3].SetActive(true);
        }
        for (int i = 0; i < 2; i++) {
            if (btn[i].activeSelf) {
                btn[i].SetActive(false);
            }
        }
    }

   void DisableReturnBtn(){

        if(btn[3].activeSelf){
            btn[3].SetActive(false);
        }
        if (nowStage == 1 && flagManager.Flag["楓会話終了"] == false) {
            return;

        }

        if(gimmicUpFlg == true || gimmicItemUpFlg == true){
            return;
        }
        ShowMoveArrowBtn();
    }


    void StageMove(int _prevstage){
       
        // Swaps two rooms: the old one takes the new one's position and the new one moves to the
        // centre, e.g. going from 0 to 2 puts BG0 where BG2 was.
        stageSet[_prevstage].transform.localPosition = stageSet[stageState].transform.localPosition;
        stageSet[stageState].transform.localPosition = tempCenterPos;

    }

    public void GimmicAction(string _gimmicName){

        AudioController.Play("item_on");
        // The banner swap runs before anything else, even when this only replaces an open gimmick.
        AM.AdHideBanner();
        AM.AdShowBanner2();
      
        print("GimmicAction ======== " + _gimmicName);

        // The gimmick root may have been hidden by GimmicItemAction, so it is reactivated first.
        if(gimmic.activeSelf == false){
            gimmic.SetActive(true);
        }
        if (gimmicUpName != string.Empty) {
            // GimmicClose2 closes the current gimmick without changing the history count, so
            // opening one gimmick from inside another builds the history.
            GimmicClose2();
        }
        if (gimmicItemUpName != string.Empty) {
            GimmicItemClose();
        }

        gimmicUpFlg = true;

        RegisterGimmicUp(_gimmicName);

        DisableBtns();
        // The close button is withheld during a conversation or recollection.
        if(flagManager.Flag["会話"] == false && flagManager.Flag["回想"] == false){
            btn[2].collider2D.enabled = true;
            btnSprite[2].enabled = true;
            btn[2].SetActive(true);
        }
        
        for(int i = 0; i < gimmicChild.Length; i++){
           
                
                if(_gimmicName == gimmicChild[i].name){
                    gimmicUpName = _gimmicName;
                    gimmicNowChoice = gimmicChild[i];
                    // The close-up spot is 320 and 480 units from BG0's stored position, keeping
                    // the child's own z.
                    gimmicChild[i].transform.position = new Vector3 (stagePos[0].x + 320, stagePos[0].y + 480, gimmicChild[i].transform.position.z);
                    break;
                }
            
        }
    }

    /// <summary>
    /// Count after increment picks the slot, capped at 3: the first gimmick goes to slot 1, the
    /// second to slot 2, and a third only caps the count.
    /// </summary>
    void RegisterGimmicUp(string _name) {
        gimmicUpCount++;
      
        if(gimmicUpCount >= 3){
            gimmicUpCount = 3;
            return;
        }
        registerGimmicUpName[gimmicUpCount] = _name;

    }


	public void GimmicClose(){

        // Banners swap back even when no gimmick is open.
        AM.AdShowBanner();
        AM.AdHideBanner2();
     
        if(gimmicUpFlg == false){
            return;
        }

        for(int i = 0; i < btn.Length; i++){
            btn[i].collider2D.enabled = true;
            btnSprite[i].enabled = true;
        }
        // Every button's collider and sprite are enabled, then the close button's alone are
        // disabled and the button hidden.
        btn[2].collider2D.enabled = false;//閉じるボタンだけ触れなくする
        btnSprite[2].enabled = false;

        btn[2].SetActive(false);//閉じるボタンを非表示にする

        // With two gimmicks stacked the count drops from 2 to 1 and slot 1 reopens; closing again
        // drops it to 0 and restores the child's position.
        gimmicUpCount--;

        if(gimmicUpCount >= 1 && registerGimmicUpName[gimmicUpCount] != string.Empty){
            GimmicAction2(registerGimmicUpName[gimmicUpCount]);
            ReturnGimmicActionName(registerGimmicUpName[gimmicUpCount]);

        }else{

            gimmicUpFlg = false;
            BtnSetter();
            serifManager.DisableUpSerif();
            for(int i = 0; i < gimmicChild.Length; i++){
            
                    if(gimmicNowChoice.name == gimmicChild[i].name){
                        gimmicUpName = string.Empty;
                        gimmicNowChoice = null;
                        gimmicChild[i].transform.position = gimmicChildPos[i];
                        break;
                    }
            
            }

        }

    }

    //段階スキップ用でIndexを分けているため条件をいれる
    void ReturnGimmicActionName(string _name) {

        // Stages up to 10 send no notice.
        if (nowStage <= 10) { return; }
        gameManager.SendMessage("GetReturnGimmicActionName", _name);
        

    }

    /// <summary>
    /// Same as GimmicAction, but without the sound, banners or history entry, and it checks only
    /// the "会話" flag; used to reopen a gimmick from the history.
    /// </summary>
    public void GimmicAction2(string _gimmicName){
        
        print("GimmicAction ======== " + _gimmicName);
       
		if (gimmicUpName != string.Empty) {
		    GimmicClose2();
		}

        if (gimmicItemUpName != string.Empty) {
            GimmicItemClose();
        }

        gimmicUpFlg = true;

        DisableBtns();
        if(flagManager.Flag["会話"] == false){
            btn[2].collider2D.enabled = true;
            btnSprite[2].enabled = true;
            btn[2].SetActive(true);
        }

        for (int i = 0; i < gimmicChild.Length; i++) {
				if (_gimmicName == gimmicChild[i].name) {
					gimmicUpName = _gimmicName;
					gimmicNowChoice = gimmicChild[i];
				gimmicChild[i].transform.position = new Vector3 (stagePos [0].x + 320, stagePos [0].y + 480, gimmicChild [i].transform.position.z);
					break;
				}
			
		}

    }

    /// <summary>
    /// Closes the open gimmick without touching the history, the banners or the up serif, as a step
    /// before opening another.
    /// </summary>
    public void GimmicClose2(){
        
        if(gimmicUpFlg == false){
            return;
        }

        for(int i = 0; i < btn.Length; i++){
            btn[i].collider2D.enabled = true;
            btnSprite[i].enabled = true;
        }
        btn[2].collider2D.enabled = false;//閉じるボタンだけ触れなくする
        btnSprite[2].enabled = false;

        btn[2].SetActive(false);//閉じるボタンを非表示にする

        gimmicUpFlg = false;
        BtnSetter();


        for(int i = 0; i < gimmicChild.Length; i++){
            
                    if(gimmicNowChoice.name == gimmicChild[i].name){
                        gimmicUpName = string.Empty;
                        gimmicNowChoice = null;
                        gimmicChild[i].transform.position = gimmicChildPos[i];
                        break;
                    }
            
        }

      
    }

    

    public void GimmicItemAction(string _gimmicItemName) {

        string str = _gimmicItemName;
        AM.AdHideBanner();
        AM.AdShowBanner2();

        AudioController.Play("item_on");

        // Runs only when btnAnswer is assigned; GimmicItemClose shows the answer button again.
        if (btnAnswer) {
            gameManager.SendMessage("BtnAnswerUnDisp");
        }
        //場面のギミック起動中は直接起動できない。閉じてから
        if (gimmicItemUpName != string.Empty) {
            GimmicItemClose();
        }

        DisableBtns();
        //クローズボタンを表示して
        btn[4].collider2D.enabled = true;
        btnSprite[4].enabled = true;
        btn[4].SetActive(true);

        gimmicItemUpFlg = true;
        
        // "mixer1" and "mixer2" both open the view whose child is named "Item_mixer".
        if (str == "mixer1") {
            str = str.Replace("mixer1", "mixer");
        } else if (str == "mixer2") {
            str = _gimmicItemName.Replace("mixer2", "mixer");
        }

            for (int i = 0; i < gimmicItemChild.Length; i++) {
				
					if ("Item_" + str == gimmicItemChild[i].name) {
						gimmicItemUpName = str;
						gimmicItemNowChoice = gimmicItemChild[i];
				gimmicItemChild[i].transform.position = new Vector3(stagePos[0].x + 320, stagePos[0].y + 480, gimmicItemChild[i].transform.position.z);
						break;
					}

        }

        // An open gimmick is hidden rather than closed, so gimmicUpFlg stays true and the gimmick
        // returns when this item view closes.
        if(gimmicUpFlg){//お魚売り場のギミック時に非表示に
            HideGimmicUp();
        }
      
    }

    void HideGimmicUp() {

        gimmic.SetActive(false);
    }


    void HideGimmicUpItem() {
        gimmicItem.SetActive(false);
    }


    public void GimmicItemClose() {


        AM.AdHideBanner2();
        AM.AdShowBanner();

        if (btnAnswer) {
            gameManager.SendMessage("BtnAnswerDisp");
        }

        if (gimmicItemUpName == string.Empty) {
            return;
        }

        // ItemManager gets the item name before it is cleared below.
        itemManager.BtnClose2Push(gimmicItemUpName);

        for (int i = 0; i < btn.Length; i++) {
            btn[i].collider2D.enabled = true;
            btnSprite[i].enabled = true;
        }

        btn[4].collider2D.enabled = false;
        btnSprite[4].enabled = false;

        btn[4].SetActive(false);

        serifManager.DisableUpSerif();

        gimmicItemUpFlg = false;

        if (wordsCollider.collider.enabled) {
            wordsCollider.collider.enabled = false;
        }

        // While a gimmick is still open underneath, BtnSetter leaves the arrows hidden.
        BtnSetter();

        for (int i = 0; i < gimmicItemChild.Length; i++) {

            if (gimmicItemNowChoice.name == gimmicItemChild[i].name) {
                gimmicItemUpName = string.Empty;
                gimmicItemNowChoice = null;
                gimmicItemChild[i].transform.position = gimmicItemChildPos[i];
                break;
            }
        }

        // Brings back the gimmick hidden by GimmicItemAction along with its close button.
        if (gimmicUpFlg) {
            ShowGimmicUp();
            HideArrowBtns();

        }



    }



    void ShowGimmicUp() {
        gimmic.SetActive(true);

        if (btn[2].activeSelf == false) {

            btn[2].SetActive(true);

        }
    }


    void ShowGimmicUpItem() {
        gimmicItem.SetActive(true);
    }

    void MenuDisp(bool _disp){

        // Opening hides every button, the recollection and the text window; closing restores them
        // from the current flags.
        menuCollider.collider.enabled = _disp;
        menu.SetActive(_disp);

        
        if(_disp){//メニュー表示のときはリコレクションを閉じて、ギミック閉じはコライダ無効化
            
            if (admode) {
                AM.AdShowBigBanner();
                AM.AdHideIcon();
                print("aazaaaaaaaaaaa");
            }
            
            DisableBtns();
            uiManager.DisableRecollection();
            serifManager.HideTextWindow();
            
        }else{//メニュー閉じ時はリコレクションを復帰、ギミック閉じを有効に
            
            if (admode) {
                AM.AdHideBigBanner();
                AM.AdShowIcon();
                print("bbbbbbbbbbbbbbbbbb");
            }

            

            serifManager.ShowTextWindow();

            if (flagManager.Flag["回想"]) {
                uiManager.EnableRecollection();
                if (btn[5].activeSelf == false) {
                    btn[5].gameObject.SetActive(true);
                }//リコレクションが開いていたら
            }

            // Each return below ends the method, so a gimmick blocked by a recollection or
            // conversation also skips the item-view and BtnSetter checks.
            if (gimmicUpFlg) {
                print("MoveCheck ====== a");
                if (flagManager.Flag["回想"]) {//回想を閉じた時にギミック閉じよが出現しないように
                    return;
                }
                if (flagManager.Flag["会話"] || serifManager.isActiveTextWindow) {
                    return;
                }
                btn[2].SetActive(true);//閉じるボタンを表示するだけ
            }

            if (gimmicItemUpFlg) {
                if (flagManager.Flag["回想"]) {
                    return;
                }
                if (flagManager.Flag["会話"] || serifManager.isActiveTextWindow) {
                    return;
                }
                if (btn[4].activeSelf == false) {
                    btn[4].SetActive(true);//アイテムを開いている状態
                }
            } else if (flagManager.Flag["会話"] == false
                && serifManager.isActiveTextWindow == false
                && gimmicUpFlg == false
                && gimmicItemUpFlg == false) {//各ギミック以外で動作

                if (flagManager.Flag["回想"]) {
                    return;
                }
               
                BtnSetter();
            }
        }


    }

    //クローズボタンベースの連続押し防御用
    public static IEnumerator OneTimeColliderOff(UISprite _sprite, float _time){
		// Greys the sprite and turns off whichever of its 3D and 2D colliders exist for _time
		// seconds, then restores it to plain white, not to its earlier colour.
		_sprite.color = new Color(0.5F,0.5F,0.5F);
        //2Dと3Dで分かれているので注意
        if (_sprite.collider != null) _sprite.collider.enabled = false;
        if (_sprite.collider2D != null) _sprite.collider2D.enabled = false;		
		yield return new WaitForSeconds(_time);
        if (_sprite.collider != null) _sprite.collider.enabled = true;
        if (_sprite.collider2D != null) _sprite.collider2D.enabled = true;		
		_sprite.color = new Color (1.0F, 1.0F, 1.0F);
	}



    /// <summary>
    /// Turns on both the 3D defence collider and the 2D UI one.
    /// </summary>
    public void EnableDefence(){
        defenceCollier.collider.enabled = true;
        uIDefenceCollider.collider2D.enabled = true;
    }

    public void DisableDefece(){
        defenceCollier.collider.enabled = false;
        uIDefenceCollider.collider2D.enabled = false;
    }

    /// <summary>
    /// Blocks input for _time seconds; both colliders come back off afterwards whatever their state
    /// was before.
    /// </summary>
    public IEnumerator ProtectControlTime(float _time){
        EnableDefence();
        yield return new WaitForSeconds(_time);
        DisableDefece();
    }

    /// <summary>
    /// Only buttons active now are changed; a button activated later keeps its earlier state.
    /// </summary>
    public void InVaildBtns(){
        for(int i = 0; i < btn.Length; i++){
            if(btn[i].activeSelf){
            MyException.Invaild(btnSprite[i]);
            }
        }
    }

    public void VaildBtns(){
        for(int i = 0; i < btn.Length; i++){
            if(btn[i].activeSelf){
            MyException.Vaild(btnSprite[i]);
            }
        }
    }
}
