/*
 * Runs this stage's puzzle and dialogue. Start looks up the shared manager objects by name, hides
 * the stone if its love item was already handed over, and schedules the recollection text. Touch
 * handlers then route each hit by object name. Setting the four keypad arrows to the target
 * rotations unlocks the hidden storage cover, and removing the cover exposes the picture and,
 * while still owed, the stone. Handing the picture to the character starts the clear dialogue that
 * ends in StageClear, and handing the stone records the love item flag; the bool and counter
 * fields carry this progress between touches.
 */
using System.Collections;
using System.Linq;
using UnityEngine;


public class GameManager_St2 : MonoBehaviour {

	//================================================
	//各 Script
	//================================================
	FlagManager flagManager;
	BtnManager btnManager;
	SerifManager serifManager;
	ItemManager itemManager;
	UIManager uiManager;
	StageManager stageManager;
	UIInput playerInput;

	//================================================
	//各 Object
	//================================================
	public Kaede kaede;
	public tk2dSprite[] doorShadow;
	public GameObject hideStorageCover;
	public GameObject tenkey;
	public GameObject[] tenkeyBtn;
	public GameObject[] tenkeyArrow;
	public GameObject bgPicture;
	public GameObject bgStone;

	//================================================
	//各 フラグ 
	//================================================
	bool isFlashed;
	bool isGetPicture;
	bool isGetStone;
	/// <summary>
	/// Number of the last random line shown. It starts at 0, so a first draw of 0 is also redrawn.
	/// </summary>
	int preRandomNo;
	bool isSetRecollectionText;
	bool clearFlag;
	bool clearTalking;
	int clearSerifCount;
	int kaedeConversationCount;
	bool isKaedeConversation;
	int[] angle = {0,90,180,270};
	/// <summary>
	/// Tap count for each keypad button, kept from 0 to 3. It serves both as the index into angle
	/// and as the code compared with answer.
	/// </summary>
	int[] tapCount = new int[4];
	/// <summary>
	/// Target tap count for each button. For example answer[0]=2 means button 0 must show angle[2],
	/// which is 180 degrees.
	/// </summary>
	int[] answer = {2,0,3,1};

	private void Start () {
		flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
		btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
		serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
		itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();

		// Reads flagManager, so it must come after the lookups above.
		LoveItemSetter();

		if(!isSetRecollectionText) {
			// Invoke finds the method by its name string, so renaming SetRecollectionText would
			// silently stop the 0.1 second delayed call.
			Invoke("SetRecollectionText", 0.1f);
		}
	}

	/// <summary>
	/// 好感度アイテムを渡していたらセッター
	/// </summary>
	private void LoveItemSetter() {
		// Once love item 1 has been handed over, the stone stays hidden for this stage;
		// RemoveCover checks the same flag.
		if(flagManager.LovePointCheckOne(1)) {
			bgStone.SetActive(false);
		}
	}

	//アーカイブ解放
	public void ReleaseArchive() {
		// Exact string match on the player's input. On success the input form stops taking taps
		// and archive 0 is released.
		if(uiManager.PlayerInputText == "7月21日") {
			print("Success Test ===== ");

			//アプリ入力フォーム、使用不能に
			uiManager.inputForm.collider2D.enabled = false;
			flagManager.SetArchiveReleasedFlag(0);
			uiManager.ReleaseArchiveAction(0);
		}
	}

	//クリアステージ
	public IEnumerator StageClear () {
		// Shows the fade object and hides the words panel and every active entry in
		// btnManager.btn. It then hands off to UIManager's clear-button coroutine and ends after
		// one frame.
		if(!uiManager.fadeAnime.gameObject.activeSelf) {
			uiManager.fadeAnime.gameObject.SetActive(true);
		}

		if(btnManager.words.activeSelf) {
			btnManager.words.SetActive(false);
		}

		for(var i=0; i<btnManager.btn.Length; i++) {
			if(btnManager.btn[i].activeSelf) {
				btnManager.btn[i].SetActive(false);
			}
		}
		
		StartCoroutine(uiManager.EnableClearBtn());

		yield return null;
	}

	/// <summary>
	/// Blocks input with EnableDefence and fades to opaque over 0.3s. It waits 1.2s, then fades out
	/// over 0.6s and lifts the block in the completion callback.
	/// </summary>
	IEnumerator FadeEffect() {
		btnManager.EnableDefence();
		
		if(!uiManager.fadeAnime.gameObject.activeSelf) {
			uiManager.fadeAnime.gameObject.SetActive(true);	
		}
		StartCoroutine(uiManager.GoAlpha255(uiManager.fadeAnime, 0.3f, delegate { }));
		yield return new WaitForSeconds(1.2f);

		StartCoroutine(uiManager.GoAlpha0(uiManager.fadeAnime, 0.6f, delegate {
			btnManager.DisableDefece();
		}));
	}

	//==================================================
	//タッチ操作
	//==================================================
	public void TouchAction(Transform _hit) {

		// Routes by object name. The Contains tests send any name holding Character_ or TenkeyBtn
		// to those handlers.
		if(_hit.name.Contains("Character_")) {
			SetCharactorsSerif(_hit);
		}	
		else if(_hit.name == "ItemPicture") {
			ItemPictureSerif();
		}
		else if(_hit.name == "ItemStone") {
			MemoryalSotneSerif();
		}
		else if(_hit.name.Contains("TenkeyBtn")) {
			OperateTenkey(_hit);
		}
		else if(_hit.name == "HiddenStorageCover") {
			RemoveCover(_hit);
		}
		else if(_hit.name == "GetPicture") {
			GetPicture(_hit);
		}
		else if(_hit.name == "Item0") {
			GetStone();
		}
	}

	public void TouchAction2D(Transform _2Dhit) {
		// Advance taps drive the conversation while isKaedeConversation is set, and otherwise the
		// clear dialogue while clearTalking is set.
		if(_2Dhit.name == "WordsAdbance" && isKaedeConversation) {
			KaedeConversation();
		}
		else if(_2Dhit.name == "WordsAdbance" && clearTalking) {
			ClearSerif();
		}
		else if(_2Dhit.name == "WordsClose" && clearFlag) {
			// Started by name so it runs as a coroutine. clearFlag is set only by the second
			// ClearSerif step.
			StartCoroutine("StageClear");
		}
		else if(_2Dhit.name == "BtnRight" || _2Dhit.name == "BtnLeft") {
			WhereToFlasn();
		}
	}

	void WhereToFlasn() {
		// The flash happens at most once per stage, and only when the arrow buttons leave
		// btnManager in state 2.
		if(isFlashed) { return; }
		if(btnManager.stateNo == 2) {
			uiManager.FlashInformationLight(uiManager.informationLight);
			isFlashed = true;
		}
	}

	//==================================================
	//テンキーギミック
	//==================================================
	void OperateTenkey(Transform _hit) {
		// The index is the text after the TenkeyBtn prefix, so TenkeyBtn3 gives 3. It must lie
		// within tapCount and tenkeyArrow, or the lookup throws.
		int id =  int.Parse(_hit.name.Substring("TenkeyBtn".Length));
		tapCount[id]++;
		// Wraps 0→1→2→3→0, so each tap turns the arrow a further 90 degrees.
		if(tapCount[id] == 4) {
			tapCount[id] = 0;
		}
		tenkeyArrow[id].transform.localRotation = Quaternion.Euler(0f, 0f, angle[tapCount[id]]);
		AnswerChecker();
	}

	void AnswerChecker() {
		// Checked after every tap; all four counts must equal answer in order.
		if(answer.SequenceEqual(tapCount)) {
			Match();
		}
	}

	void Match() {
		// Locks the keypad and makes the cover touchable, so the match cannot fire again.
		tenkey.collider.enabled = false;
		hideStorageCover.collider.enabled = true;
		serifManager.OpenTenkeySerif();
		DisableTenkeyBtnCollider();
	}

	void DisableTenkeyBtnCollider() {
		for(int i=0; i < tenkeyBtn.Length; i++) {
			tenkeyBtn[i].collider.enabled = false;
		}
	}

	//隠し収納開ける
	void RemoveCover(Transform _hit) {
		// The picture becomes touchable every time. The stone becomes touchable only while love
		// item 1 has not been handed over.
		MyException.SetActive(_hit, false);

		bgPicture.collider.enabled = true;

		//好感度アイテムをゲット済みならリターン
		if(flagManager.LovePointCheckOne(1)) {
			return;
		}
		bgStone.collider.enabled = true;
	}

	//写真ゲット
	void GetPicture(Transform _hit) {
		//写真消す
		MyException.SetActive(_hit, false);
		// isGetPicture lets a later character tap consume the photo.
		itemManager.ItemGet(1);
		btnManager.GimmicItemAction("photo_st2");
		isGetPicture = true;
	}

	//石ゲット
	void GetStone() {
		btnManager.GimmicItemAction("Item_stone");
		isGetStone = true;
	}

	//==================================================
	//楓：セリフ
	//==================================================
	void SetCharactorsSerif(Transform _hit) {
		//会話中はリターン
		if(flagManager.Flag["会話"] || serifManager.isActiveTextWindow) { return; }

		// The picture branch is tested before the stone branch. Using the picture starts
		// ClearSerif and disables this character's collider, so later taps on the character do
		// nothing.
		if(isGetPicture && itemManager.UseItemCheck("photo_st2")) {
			itemManager.UseItemViewDisable("photo_st2");
			kaede.SetFace("smile_0");
			ClearSerif();
			_hit.collider.enabled = false;
		}	else if(isGetStone && itemManager.UseItemCheck("Item_stone")) {
			itemManager.UseItemViewDisable("Item_stone");
			// Records love item 1, which LoveItemSetter and RemoveCover read.
			flagManager.SetLoveItemHandedFlag(1);
			kaede.SetFace("kyouki_3");
			serifManager.EnableUpSerif(serifManager.Serif["好感度Upセリフ"], "kaede");
		} else {
			RandomSerif();
		}
	}

	void RandomSerif() {
		// The integer Range excludes its maximum, giving 0 to 4. These match the keys 楓ランダム_0 to
		// _4 and the faces in RandomNoByFace.
		int randomNo = Random.Range(0,5);

		//同じ数字出たら引き直し
		if(preRandomNo == randomNo) {
			// Redraws recursively until the value differs from the previous one, so the same line
			// never shows twice in a row.
			RandomSerif();
			return;
		} 
		preRandomNo = randomNo;

		RandomNoByFace(randomNo);
		serifManager.EnableUpSerif(serifManager.Serif["楓ランダム_"+randomNo], "kaede");
	}

	void SetRecollectionText() {
		isSetRecollectionText = true;
		uiManager.SetRecollectionText(serifManager.Serif["回想"]);
	}

	void RandomNoByFace(int _no) {
		if(_no==0) {
			kaede.SetFace("smile_0");
		} else if(_no==1 || _no==4) {
			kaede.SetFace("kyouki_1");
		} else if(_no==2 || _no==3) {
			kaede.SetFace("kyouki_2");
		}
	}

	//==================================================
	//楓：台詞
	//==================================================

	//クリア台詞
	void ClearSerif() {
		// Shows line N for count N. At 0 it opens the solo window with name plate and advance
		// button and sets clearTalking. At 1 it removes the advance button and sets clearFlag so
		// that WordsClose clears the stage.
		serifManager.EnableUpSerif(serifManager.Serif["クリアSerif"+clearSerifCount], "kaede");
		if(clearSerifCount == 0) {
			clearTalking = true;
			serifManager.EnableSerif("solo", string.Empty);//しゃべるの
			serifManager.SetNamePlate("kaede");
			serifManager.EnabledAdbanceBtn();
		} else if(clearSerifCount == 1) {
			serifManager.DisabledAdbanceBtn();
			clearFlag = true;
		}
		clearSerifCount ++;
	}
	//会話
	void KaedeConversation() {
		// The text for the current count is set before the branch. Step 0 opens the window, step 1
		// smiles and hides the plate, and step 2 ends the conversation and sets 楓会話終了 without
		// incrementing.
		serifManager.SetText(serifManager.Serif["楓会話0_"+kaedeConversationCount]);
		//楓　表情差分
		if(kaedeConversationCount == 0) {
			serifManager.EnableSerif("solo", string.Empty);//しゃべるの
			serifManager.EnabledAdbanceBtn();
			isKaedeConversation = true;
		} else if(kaedeConversationCount == 1){
			kaede.SetFace("smile_0");
			serifManager.HideNamePlate();
		} else if(kaedeConversationCount == 2) {
			serifManager.SetNamePlate("takahiro");
			serifManager.DisabledAdbanceBtn();
			
			isKaedeConversation = false;
			flagManager.Flag["楓会話終了"] = true;
			return;
		}
		kaedeConversationCount++;
	}

	//==================================================
	//孝洋：台詞
	//==================================================
	void ItemPictureSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["写真1"], "takahiro");
	}

	void MemoryalSotneSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["思い出の石"], "takahiro");
	}

	void HowToSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["どうしたら"], "takahiro");
	}

	void UpLovePointSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["好感度Upセリフ"], "takahiro");
	}
}
