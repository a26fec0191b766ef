/*
 * Drives the first stage's scripted sequence: an opening monologue, a long conversation with the
 * kaede character, a guided tap tutorial, two pickup gimmicks, and a closing exchange that leads
 * to the clear screen. Touches come in from outside through TouchAction for scene objects and
 * TouchAction2D for dialogue and button UI. Each dialogue is a counter that picks the next text
 * key and stage directions on each tap. Progress is kept in private bool flags that unlock one
 * another in order: isEndStartSerif unlocks the conversation, and its end sets isEndTutorial,
 * which unlocks the tutorial and character taps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//
// GameMangaer シーンが開始した初回のみ動く。
// プレイヤーの、アクションの許可、不許可、カメラ座標移動などを行う。
//
public class GameManager_St1 : MonoBehaviour {

	FlagManager flagManager;
	BtnManager btnManager;
	SerifManager serifManager;
	ItemManager itemManager;
	UIManager uiManager;
	StageManager stageManager;
	UIInput playerInput;
	bool isSetRecollectionText; //発言を一度取ったらもう取らないフラグ

	/// <summary>
	/// True only while the opening lines are showing, so advance taps are routed to SetStartSerif.
	/// </summary>
	bool startSerifFlag;  //開始台詞該当
	bool isEndStartSerif; //開始台詞終わり
	/// <summary>
	/// Suffix for the 開始Serif key; it counts from 0 up to 6 and stays at 6.
	/// </summary>
	int startSerifCount; //開始Serifカウント

	//楓
	public Kaede kaede;
	/// <summary>
	/// Suffix for the 楓会話0_ key, from 0 to 36; steps with no branch, such as 5 or 15 to 17, only
	/// show text.
	/// </summary>
	int kaedeConversationCount;
	bool isKaedeConversation; //楓会話
	bool isEndTutorial; //楓会話終了

	public tk2dSprite[] doorShadow; //影たち


	bool isFlashed; //フラッシュ済みか
	/// <summary>
	/// Set by the first recollection button tap; it keeps both the arrow prompt and ShowNguiArrow
	/// to a single run.
	/// </summary>
	bool isFirstPush; //一番始めのタップぽよ
	bool isEndBtnTutorial;

	//ギミック関係
	public GameObject bgShelfNub; //本棚のツマミのあるオブジェクト
	public GameObject bottomShelf; //引き出される本棚
	bool getNub; //ノブを取った
	bool isGetPicture; //取った

	//クリア関係
	bool clearFlag; //クリア可能
	/// <summary>
	/// Set by the first closing line and never cleared here.
	/// </summary>
	bool clearTalking; //クリア直前の会話
	int clearSerifCount; //クリアセリフカウント


	public GameObject kaedeCollider; //楓自身に当たり判定を持たせる

	// Use this for initialization
	void Start () {
		flagManager = Singleton<FlagManager>.Instance;
		btnManager = Singleton<BtnManager>.Instance;
		serifManager = Singleton<SerifManager>.Instance;
		// Found by scene object name rather than through Singleton, so objects with these exact
		// names must exist when Start runs.
		itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		uiManager = Singleton<UIManager>.Instance;
		stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();
		StartCoroutine("StartAction");
		MyException.Invaild(btnManager.recollectionBtn);
		if(!isSetRecollectionText) SetRecollectionText();
	}

	/// <summary>
	/// 回想テキストの登録
	/// シーンの説明欄
	/// テキスト取って
	/// UIManager:シーンの回想テキストを登録。
	/// </summary>
	private void SetRecollectionText(){
		isSetRecollectionText = true;
		uiManager.SetRecollectionText(serifManager.Serif["回想"]);
	}

	//1秒待ち
	IEnumerator StartAction(){
		yield return new WaitForSeconds(1);
		SetStartSerif();
	}

	/// <summary>
	/// 0：院内　独り
	/// 1：院内　独り
	/// 2：院内　独り
	/// 3：保健室内　独り
	/// 4
	/// 5
	/// 6
	/// </summary>
	private void SetStartSerif(){
		//表示
		serifManager.SetText(serifManager.Serif["開始Serif" + startSerifCount.ToString()] );

		// Step 0 opens the solo window and advance button and sets startSerifFlag, so later taps
		// come back here; steps 1 and 2 only show text.
		if(startSerifCount == 0){
			serifManager.EnableSerif("solo");
			serifManager.EnabledAdbanceBtn();
			startSerifFlag = true;
		}else if(startSerifCount == 3){
			serifManager.HideNamePlate();
		}else if(startSerifCount == 4){
			serifManager.ShowNamePlate();
		}else if(startSerifCount == 5){
			serifManager.HideNamePlate();
		}else if(startSerifCount == 6){
			serifManager.ShowNamePlate();
			serifManager.DisabledAdbanceBtn();
			// Step 6 returns without incrementing, so the count stays at 6, and isEndStartSerif
			// lets KaedeConversation run.
			startSerifFlag = false;
			isEndStartSerif = true;
			return;//もう一度すすめても親発言はさせない
		}
		startSerifCount ++;
	}


	//キャラの初期表現は
	// smile < smile_0
	// kyouki_1 < kyouki_2

	/// <summary>
	/// 楓会話開始~
	/// </summary>
	private void KaedeConversation(){
		// Ignored until the opening lines are done, and again once the conversation has ended.
		if(!isEndStartSerif) return;
		if(isEndTutorial) return;

		// The text is set before the branch, so each tap shows line N and then applies N's face
		// and name plate changes.
		serifManager.SetText(serifManager.Serif["楓会話0_" + kaedeConversationCount.ToString()] );


		if(kaedeConversationCount == 0){
			serifManager.EnableSerif("solo");
			serifManager.EnabledAdbanceBtn();
			isKaedeConversation = true;
		}else if(kaedeConversationCount == 1){
			StartCoroutine("ClearShadow");
			kaede.SetFace("smile_0");
			serifManager.HideNamePlate();
		}else if(kaedeConversationCount == 2){
			serifManager.ShowNamePlate();
			Singleton<PlayerAction>.Instance.tk2dCameraShakeEffect();
		}else if(kaedeConversationCount == 3){
			kaede.SetFace("normal_ase");
			serifManager.HideNamePlate();
		}else if(kaedeConversationCount == 4){
			serifManager.ShowNamePlate();
		}else if(kaedeConversationCount == 6){
			serifManager.HideNamePlate();
		}else if(kaedeConversationCount == 7){
			kaede.SetFace("smile_0");
			serifManager.SetNamePlate("kaede");
		}else if(kaedeConversationCount == 8){
			serifManager.ShowNamePlate();
		}else if(kaedeConversationCount == 9){
			kaede.SetFace("kyouki_1");
			serifManager.SetNamePlate("kaede");
		}else if(kaedeConversationCount == 10){
			serifManager.SetNamePlate("takahiro");
		}else if(kaedeConversationCount == 11){
			kaede.SetFace("kyouki_2");
			serifManager.SetNamePlate("kaede");
		}else if(kaedeConversationCount == 12){
			serifManager.SetNamePlate("takahiro");
		}else if(kaedeConversationCount == 13){
			kaede.SetFace("kyouki_1");
			serifManager.SetNamePlate("kaede");
		}else if(kaedeConversationCount == 14){
			serifManager.SetNamePlate("takahiro");

		}else if(kaedeConversationCount == 18){
			serifManager.SetNamePlate("kaede");
		}else if(kaedeConversationCount == 19){
			serifManager.SetNamePlate("takahiro");
		}else if(kaedeConversationCount == 20){
			kaede.PlayContinuousTwinkAnime("kyouki");
			serifManager.SetNamePlate("kaede");
		}else if(kaedeConversationCount == 21){
			serifManager.SetNamePlate("takahiro");
		}else if(kaedeConversationCount == 22){
			kaede.StopCoutinuesTwinkAnime();
			kaede.SetFace("kyouki_ase");
			serifManager.SetNamePlate("kaede");
		}else if(kaedeConversationCount == 23){
			serifManager.SetNamePlate("takahiro");
		}else if(kaedeConversationCount == 24){
			kaede.SetFace("smile_0");
			serifManager.SetNamePlate("kaede");
		}else if(kaedeConversationCount == 25){
			kaede.PlayContinuousTwinkAnime("kyouki");
		}else if(kaedeConversationCount == 26){
			serifManager.SetNamePlate("takahiro");
		}else if(kaedeConversationCount == 27){
			kaede.SetFace("smile_0");
			serifManager.SetNamePlate("kaede");
		}else if(kaedeConversationCount == 29){
			kaede.ShowKnifeAnime();
			kaede.SetFace("kyouki_angry");
		}else if(kaedeConversationCount == 30){
			serifManager.SetNamePlate("takahiro");
			Singleton<PlayerAction>.Instance.tk2dCameraShakeEffect();
		}else if(kaedeConversationCount == 32){
			StartCoroutine("FadeEffect");
			serifManager.HideNamePlate();
		}else if(kaedeConversationCount == 34){
			serifManager.SetNamePlate("kaede");
		}else if(kaedeConversationCount == 36){
			serifManager.SetNamePlate("takahiro");
			serifManager.DisabledAdbanceBtn();
			isKaedeConversation = false;
			// Step 36 does not increment. Clearing isKaedeConversation stops advance taps from
			// routing here, and the 楓会話終了 flag is published through FlagManager.
			isEndTutorial = true;
			flagManager.Flag["楓会話終了"] = true;
			return;
		}
		kaedeConversationCount ++;
	}

	//影を消していく
	IEnumerator ClearShadow(){
		btnManager.EnableDefence();

		//影を0になってくようにする
		for(int i = 0; i < doorShadow.Length; i ++ ){
			StartCoroutine( uiManager.GoAlpha_tk2d_0(doorShadow[i], 0.5f, ()=>{}));			
		}
		yield return new WaitForSeconds(0.8f);
		btnManager.DisableDefece();
	}

	//フェードエフェクト
	 IEnumerator FadeEffect(){
		btnManager.EnableDefence();

		if(!uiManager.fadeAnime.gameObject.activeSelf) uiManager.fadeAnime.gameObject.SetActive(true);

		// Fades in over 0.3 s; the callback removes the knife and restores smile_0 while the
		// overlay covers the scene.
		StartCoroutine( uiManager.GoAlpha255( uiManager.fadeAnime, 0.3f, ()=>{
			//ナイフのアニメを消す
			kaede.HideKnifeAnime();
			//笑顔戻す
			kaede.SetFace("smile_0");
		}) );
		// The 1.2 s wait covers the 0.3 s fade-in plus a hold before the 0.6 s fade-out.
		yield return new WaitForSeconds(1.2f);

		StartCoroutine( uiManager.GoAlpha0( uiManager.fadeAnime, 0.6f, ()=>{
			uiManager.fadeAnime.gameObject.SetActive(false);
			btnManager.DisableDefece();
			KaedeConversation();
		}) );
	}

	//クリア時ここから
	public IEnumerator StageClear(){
		// Waits one frame, then hides the dialogue window and every active button before starting
		// the clear button sequence.
		yield return null;

		if(!uiManager.fadeAnime.gameObject.activeSelf) uiManager.fadeAnime.gameObject.SetActive(true);
		if(btnManager.words.activeSelf) btnManager.words.SetActive(false);
		for(int i = 0; i < btnManager.btn.Length; i ++){
			if(btnManager.btn[i].activeSelf) btnManager.btn[i].SetActive(false);
		}
		StartCoroutine( uiManager.EnableClearBtn() );
	}

	//タッチしたオブジェクトに応じた処理
	public void TouchAction(Transform _hit){

		// Any name containing Character_ counts as a character, while the other cases need exact
		// names; the first match wins.
		if(_hit.name.Contains("Character_")){
			SetCharactorsSerif(_hit);
		}
		//回想ボタンを押したら
		else if(_hit.name == "btn_recollection" && !isFirstPush){
			// Only the first tap on the recollection button shows the NGUI arrow; later taps match
			// nothing.
			ShowNguiArrow();
		}else if(_hit.name == "Gimmic_UpKanade"){
			SetKaedeConversation();
		}else if(_hit.name == "ItemPicture"){
			ItemPictureSerif();
		}else if(_hit.name == "ItemShelfNub"){
			ShelfNubSerif();
		}else if(_hit.name == "HiddenStorageCover"){
			serifManager.EnableUpSerif(serifManager.Serif["床下収納の目"] , "takahiro");
		}else if(_hit.name == "GetShelfNub"){
			GetShelfNub(_hit);
		}else if(_hit.name == "SetShelfNub"){
			SetShelfNub(_hit);
		}else if(_hit.name == "GetPicture"){
			GetPicture(_hit);
		}


	}


	//台詞UIの反応
	public void TouchAction2D(Transform _2Dhit){

		// Order sets priority: a WordsAdbance tap goes to the opening, then the conversation, then
		// the closing lines, depending on which flag is set.
		if(_2Dhit.name == "WordsAdbance" && startSerifFlag){
			SetStartSerif();
		}else if(_2Dhit.name == "WordsAdbance" && isKaedeConversation){
			KaedeConversation();
		}else if(_2Dhit.name == "WordsClose" && isEndTutorial && !isFirstPush){
			ShowAnnounsBtn();
		}else if(_2Dhit.name == "BtnRecollectionClose" && !isEndBtnTutorial){
			EndTutorial();
		}else if(_2Dhit.name == "WordsClose" && clearFlag){
			//回想へ
			StartCoroutine("StageClear");
		}else if(_2Dhit.name == "WordsAdbance" && clearTalking){
			ClearSerif();
		}else if(_2Dhit.name == "BtnRight" || _2Dhit.name == "BtnLeft"){
			WhereToFlasn();
		}

	}

	//回想可能になった時光る
	private void WhereToFlasn(){
		if(isFlashed) return;
		// Flashes the information light once, on the first side-button tap that leaves stateNo at
		// 6.
		if(btnManager.stateNo == 6){
			uiManager.FlashInformationLight(uiManager.informationLight);
			isFlashed = true;
		}
	}

	/// <summary>
	/// 案内矢印を表示
	/// </summary>
	private void ShowAnnounsBtn(){
		// Narrows input toward the recollection button: general buttons, the menu and the item box
		// are blocked, the character collider is off, and defence stays on until the frame has
		// faded to 255 over 0.5 s.
		btnManager.EnableDefence();
		btnManager.InVaildBtns();

		MyException.Invaild(btnManager.btnMenu);
		itemManager.EnableItemBoxProtect();
		MyException.Show(uiManager.tk2dAnnounseArrow);
		MyException.Vaild(btnManager.recollectionBtn);
		kaedeCollider.collider.enabled = false;
		StartCoroutine(MyEffect.AlphaFade(uiManager.announseFrame, 0.5f, 255, ()=>{
			btnManager.DisableDefece();
		}));

	}

	//回想押してくだされ　
	private void ShowNguiArrow(){
		// Reverses part of ShowAnnounsBtn: the arrows swap, the character collider returns, and
		// buttons become valid after the frame fades out. The menu and item box stay blocked until
		// EndTutorial.
		isFirstPush = true;
		MyException.Hide(uiManager.tk2dAnnounseArrow);
		MyException.Show(uiManager.NguiAnnounseArrow);
		kaedeCollider.collider.enabled = true;
		StartCoroutine(MyEffect.AlphaFade(uiManager.announseFrame, 0.3f, 0, ()=>{
			btnManager.VaildBtns();
		}));
	}

	/// <summary>
	/// 番外：ボタンの限定無しタップチュートリアル終了。
	/// </summary>
	private void EndTutorial(){
		// Reached only by closing the recollection window before this flag is set.
		isEndBtnTutorial = true;
		MyException.Vaild(btnManager.btnMenu);
		btnManager.VaildBtns();
		itemManager.DisableItemBoxProtect();
		MyException.Hide(uiManager.NguiAnnounseArrow);
	}
	/// <summary>
	/// 楓会話
	/// </summary>
	private void SetKaedeConversation(){
		KaedeConversation();
	}

	//ノブのゲット関係。
	private void GetShelfNub(Transform _hit){
		MyException.SetActive(_hit, false);
		// Index 0 goes with the name totte_up, which SetShelfNub later checks.
		itemManager.ItemGet(0);
		btnManager.GimmicItemAction("totte_up");
		flagManager.Flag["ノブGet"] = true;
		getNub = true;
	}

	private void SetShelfNub(Transform _hit){
		// Acts only when totte_up is the item in use. It shows the mounted knob, stops further
		// taps on it and makes the bottom shelf touchable.
		if(itemManager.UseItemCheck("totte_up")){
			itemManager.UseItemViewDisable("totte_up");
			_hit.collider.enabled = false;
			_hit.renderer.enabled = true;
			bottomShelf.collider.enabled = true;
		}
	}

	private void GetPicture(Transform _hit){
		MyException.SetActive(_hit, false);
		// Index 1 goes with photo_st1, the name checked when tapping the character.
		itemManager.ItemGet(1);
		btnManager.GimmicItemAction("photo_st1");
		isGetPicture = true;
	}

	/// <summary>
	/// キャラとした時、した時の発言がでる
	/// 写真のフラグによって
	/// </summary>
	/// <param name="_hit">Hit.</param>
	private void SetCharactorsSerif(Transform _hit){
		// Character taps do nothing before the conversation ends, while the 会話 flag is set, or
		// while a text window is open.
		if(!isEndTutorial) return;
		if(flagManager.Flag["会話"]) return;
		if(serifManager.isActiveTextWindow ) return;

		// Handing over the photo records the stage's love item, starts the closing lines and turns
		// off this character's collider.
		if(isGetPicture && itemManager.UseItemCheck("photo_st1")){
			itemManager.UseItemViewDisable("photo_st1");
			flagManager.SetLoveItemHandedFlag(LoveCount.st1);
			ClearSerif();
			_hit.collider.enabled = false;
		}else{
			// Random.Range with int bounds excludes the maximum, so the key suffix is 0 or 1.
			int rndSerif = Random.Range(0,2);
			serifManager.EnableUpSerif(serifManager.Serif["楓ランダム_" + rndSerif.ToString()] , "kaede");
		}
	}

	/// <summary>
	/// クリア直前の会話
	/// </summary>
	private void ClearSerif(){
		//会話
		serifManager.EnableUpSerif(serifManager.Serif["クリアSerif" + clearSerifCount.ToString()] , "kaede");

		if(clearSerifCount == 0){
			clearTalking = true;
			serifManager.EnableSerif("solo");
			serifManager.SetNamePlate("kaede");
			serifManager.EnabledAdbanceBtn();
		}else if(clearSerifCount == 1){
			serifManager.DisabledAdbanceBtn();
			clearFlag = true;
		}
		clearSerifCount ++;
	}

	private void ItemPictureSerif(){
		serifManager.EnableUpSerif(serifManager.Serif["写真0"] , "takahiro");
	}

	private void ShelfNubSerif(){
		serifManager.EnableUpSerif(serifManager.Serif["ノブ"] , "takahiro");
	}



}
