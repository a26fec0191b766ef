/*
 * Runs one stage's room puzzle: TouchAction and TouchAction2D get tapped transforms and send each,
 * by its name, to a handler for items, a four-letter dial lock, a screwed outlet cover, a locked
 * shelf or the character. Progress lives in private flags and counters on this component, so the
 * steps come in order: four nail taps with the driver enable the cover, removing the cover enables
 * the key, and the key opens the bedroom shelf. Handing the photo to Kaede starts a two-line clear
 * dialogue whose close button starts StageClear. The managers every handler uses are found in
 * Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameManager_St7 : MonoBehaviour {
	FlagManager flagManager;
	BtnManager btnManager;
	SerifManager serifManager;
	ItemManager itemManager;
	UIManager uiManager;
	StageManager stageManager;
	UIInput playerInput;

	public Kaede kaede;

	public tk2dSprite[] doorShadow;
	public GameObject tenkey;
	public GameObject[] tenkeyBtn;
	public tk2dSprite[] tenkeyAlphabet;
	public GameObject oneRoomShelf;
	public GameObject bedRoomShelf;
	public GameObject outletCover;
	public GameObject key;
	public GameObject bgBear;

	public tk2dSprite informaitonLight2;
	bool isFlashed;
	bool isFlashed2;

	bool isGetBear;
	bool isGetKey;
	bool isGetPicture;

	/// <summary>
	/// Counts nail taps before the last one; the cover unlocks on the tap that finds this at 3.
	/// </summary>
	int removeCount;

	/// <summary>
	/// Index of the last random line shown; it starts at 0, so the first random line is never index
	/// 0.
	/// </summary>
	int preRandomNo;

	bool isSetRecollectionText;

	bool clearFlag;
	bool clearTalking;
	int clearSerifCount;

	int kaedeConversationCount;
	bool isKaedeConversation;

	/// <summary>
	/// One counter per dial button, each cycling 0 to 6 as an index into alphabet; the lock opens
	/// when the whole array equals answer.
	/// </summary>
	int[] tapCount = {0, 0, 0, 0};

	/// <summary>
	/// Seven letters, matching the 0 to 6 range that the wrap at 7 in OperateTenkey produces.
	/// </summary>
	string[] alphabet = {"c", "e", "f", "b", "r", "s", "a",};
	int[] answer = {3, 1, 6, 4};

	// Use this for initialization
	void Start () {
		// Each manager is found by GameObject name; if an object is missing, Find returns null and
		// Start throws a NullReferenceException here.
		flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
		btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
		serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
		itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();

		// The second information light starts hidden until SecondaryFlash passes it to
		// FlashInformationLight.
		MyException.InVisible(informaitonLight2);
		LoveItemSetter();

		if (!isSetRecollectionText) {
			// Invoke calls the method by its name string after 0.1 s, so renaming
			// SetRecollectionText breaks this call without a compile error.
			Invoke("SetRecollectionText", 0.1f);
		}
	}

	void LoveItemSetter() {
		// When love point check 6 passes, the background bear object is deactivated.
		if (flagManager.LovePointCheckOne(6)) bgBear.SetActive(false);
	}

	//アーカイブ開放
	public void ReleaseArchive() {
		// Exact string comparison: any extra space or other character leaves the archive locked,
		// and nothing happens.
		if (uiManager.PlayerInputText == "くまのぬいぐるみ") {
			print("Success Test ===== ");

			//キー入力の受け付けを終了
			uiManager.inputForm.collider2D.enabled = false;

			//次ステージの解放
			flagManager.SetArchiveReleasedFlag(5);

			//開放のアニメーションを再生
			uiManager.ReleaseArchiveAction(5);

		}
	}

	/// <summary>
	/// TouchAction2D starts this by its name string, so the method name must stay StageClear; it
	/// shows the fade object, hides the speech window and every active button, then hands off to
	/// EnableClearBtn.
	/// </summary>
	public IEnumerator StageClear() {
		if (!uiManager.fadeAnime.gameObject.activeSelf) {
			uiManager.fadeAnime.gameObject.SetActive(true);
		}
		if (btnManager.words.activeSelf) btnManager.words.SetActive(false);
		for (int i = 0; i < btnManager.btn.Length; i++) {
			if (btnManager.btn[i].activeSelf) btnManager.btn[i].SetActive(false);
		}

		StartCoroutine(uiManager.EnableClearBtn());

		yield return null;
	}

	/// <summary>
	/// Fades the overlay in over 0.3 s, waits until 1.2 s after the start, then fades out over 0.6
	/// s; the defence turned on first is released only in the fade-out callback, about 1.8 s in.
	/// </summary>
	IEnumerator FadeEffect() {
		btnManager.EnableDefence();

		if (!uiManager.fadeAnime.gameObject.activeSelf) {
			uiManager.fadeAnime.gameObject.SetActive(true);
		}

		StartCoroutine(MyEffect.GoAlpha255(uiManager.fadeAnime, 0.3f, () => {
		}));

		yield return new WaitForSeconds(1.2f);

		StartCoroutine(MyEffect.GoAlpha0(uiManager.fadeAnime, 0.6f, () => {
			btnManager.DisableDefece();
		}));
	}

	/// <summary>
	/// The first matching branch wins; Contains checks catch any name holding that text, so a name
	/// that matches two patterns goes to the earlier branch.
	/// </summary>
	public void TouchAction(Transform _hit) {
		if (_hit.name.Contains("Character_")) SetCharactorsSerif(_hit);
		else if (_hit.name.Contains("ItemPicture")) ItemPictureSerif();
		else if (_hit.name.Contains("TenkeyBtn")) OperateTenkey(_hit);
		else if (_hit.name == "GetPicture") GetPicture(_hit);
		else if (_hit.name == "ItemBear") BearSerif();
		else if (_hit.name == "ItemDriver") DriverSerif();
		else if (_hit.name == "ItemKey") Shelfkey();
		else if (_hit.name.Contains("OutletNail")) RemoveNail(_hit);
		else if (_hit.name == "OutletCover") RemoveOutletCover(_hit);
		else if (_hit.name == "Item0") GetBear();
		else if (_hit.name == "Item2") GetDriver(_hit);
		else if (_hit.name == "Item3") GetKey();
		else if (_hit.name == "UseKey") OpenBedRoomShelf(_hit);
	}

	public void TouchAction2D(Transform _2Dhit) {
		// WordsAdbance goes to the Kaede conversation while it runs and otherwise to the clear
		// dialogue; with neither flag set, the tap is ignored here.
		if (_2Dhit.name == "WordsAdbance" && isKaedeConversation) KaedeConversation();
		else if (_2Dhit.name == "WordsAdbance" && clearTalking) ClearSerif();
		else if (_2Dhit.name == "WordsClose" && clearFlag) StartCoroutine("StageClear");
		else if (_2Dhit.name == "BtnRight" || _2Dhit.name == "BtnLeft") {
			// Both flash checks run on every left or right room button tap, and each fires at most
			// once.
			WhereToFlasn();
			SecondaryFlash();
		}
	}

	void WhereToFlasn() {
		if (isFlashed) return; 
		// Fires only when the room state is 5 after a left or right tap; isFlashed latches, so
		// later visits skip it.
		if (btnManager.stateNo == 5) {
			//緊急事態フラッシュ
			uiManager.FlashInformationLight(uiManager.informationLight); //STATe4 -> 5
			isFlashed = true;
		}
	}

	void SecondaryFlash() {
		// Needs the key picked up and room state 6, and latches on isFlashed2.
		if (!isGetKey) return;
		if (isFlashed2) return;
		if (btnManager.stateNo == 6) {
			//緊急事態フラッシュ
			uiManager.FlashInformationLight(informaitonLight2);
			isFlashed2 = true;
		}
	}

	void GetDriver(Transform _hit) {
		btnManager.GimmicItemAction("driver");
	}

	void GetBear() {
		btnManager.GimmicItemAction("bear");
		isGetBear = true;
	}

	void GetKey() {
		btnManager.GimmicItemAction("key");
		isGetKey = true;
	}

	void OperateTenkey(Transform _hit) {
		// The button index is the digits after TenkeyBtn, so TenkeyBtn2 gives 2; a non-numeric
		// suffix throws a FormatException, and an index above 3 throws an
		// IndexOutOfRangeException.
		int i = int.Parse(_hit.name.Substring("TenkeyBtn".Length));
		tapCount[i]++;

		// Wraps 7 back to 0 so the counter always indexes the seven-letter alphabet; seven taps
		// from 0 return to 0 and show alphabet[0].
		if (tapCount[i] == 7) tapCount[i] = 0;
		tenkeyAlphabet[i].SetSprite("tenkey_" + alphabet[tapCount[i]]);

		AnswerChecker();
	}

	void AnswerChecker() {
		// SequenceEqual compares all four counters in order, so the check runs after every tap and
		// passes only on the tap that completes the whole combination.
		if (answer.SequenceEqual(tapCount)) Match();
	}

	void Match() {
		// Turns off the lock and every button collider so the combination can't change, and turns
		// on the shelf collider.
		tenkey.collider.enabled = false;
		oneRoomShelf.collider.enabled = true;
		serifManager.OpenTenkeySerif();
		DisableTenkeyBtnCollider();
	}

	void DisableTenkeyBtnCollider() {
		for (int i = 0; i < tenkeyBtn.Length; i++) {
			tenkeyBtn[i].collider.enabled = false;
		}
	}

	void GetPicture(Transform _hit) {
		_hit.SetActive(false);
		// Hides the picture object, then adds item 1 and its view as photo_st7, the name
		// SetCharactorsSerif checks for.
		itemManager.ItemGet(1);
		btnManager.GimmicItemAction("photo_st7");
		isGetPicture = true;
	}

	void RemoveNail(Transform _hit) {
		// Each tap with the driver hides one nail: taps 1 to 3 raise removeCount to 3, and the
		// fourth tap finds 3, takes the driver out of view and enables the cover collider. Without
		// the driver, a hint line shows and nothing changes.
		if (itemManager.UseItemCheck("driver")) {
			_hit.gameObject.SetActive(false);
			if (removeCount == 3) {
				itemManager.UseItemViewDisable("driver");
				outletCover.collider.enabled = true; 
			} else removeCount++;
		} else serifManager.EnableUpSerif("ドライバーがあれば回せそうだ", "takahiro");
	}

	void OpenBedRoomShelf(Transform _hit) {
		// Without the key, this tap does nothing; with it, the lock object is hidden, the key
		// leaves view and the shelf becomes tappable.
		if (itemManager.UseItemCheck("key")) {
			_hit.SetActive(false);
			itemManager.UseItemViewDisable("key");
			bedRoomShelf.collider.enabled = true;
			AudioController.Play("open_key_se");
		} 
	}

	void RemoveOutletCover(Transform _hit) {
		// Only RemoveNail enables this collider, and hiding the cover enables the key, which keeps
		// the nails, cover, key order.
		_hit.SetActive(false);
		key.collider.enabled = true;
	}

	void SetCharactorsSerif(Transform _hit) {
		// Ignored while the conversation flag is set or a text window is open, so taps can't stack
		// dialogues.
		if (flagManager.Flag["会話"] || serifManager.isActiveTextWindow) return;

		// The photo comes before the bear: the photo starts the clear dialogue and disables the
		// character collider so later taps can't restart it; the bear sets love item flag 6; with
		// neither, a random line shows.
		if (isGetPicture && itemManager.UseItemCheck("photo_st7")) {
			itemManager.UseItemViewDisable("photo_st7");
			kaede.SetFace("smile_0");
			ClearSerif();

			_hit.collider.enabled = false;

		} else if (isGetBear && itemManager.UseItemCheck("bear")) {
			itemManager.UseItemViewDisable("bear");
			flagManager.SetLoveItemHandedFlag(6);
			serifManager.EnableUpSerif(serifManager.Serif["好感度Upセリフ"], "kaede");
			kaede.SetFace("smile_0");

		} else {
			RandomSerif();
		}
	}

	void RandomSerif() {
		// The int Random.Range leaves out the upper bound, giving 0 to 4; a draw equal to the
		// previous index draws again by recursion, so a previous 2 and a draw of 2 repeat until
		// another value comes.
		int i = Random.Range(0, 5);
		if (preRandomNo == i) {
			RandomSerif();
			return;
		}
		preRandomNo = i;
		RandomNoByFace(i);
		serifManager.EnableUpSerif(serifManager.Serif["楓ランダム_" + i], "kaede");
	}

	void SetRecollectionText() {
		isSetRecollectionText = true;
		uiManager.SetRecollectionText(serifManager.Serif["回想"]);
	}

	/// <summary>
	/// Maps 0 to normal_ase, 1, 2 and 4 to smile_0, and 3 to smile_1; any other value leaves the
	/// face as it is.
	/// </summary>
	void RandomNoByFace(int _no) {
		if (_no == 0) kaede.SetFace("normal_ase");
		else if (_no == 1 || _no == 2 || _no == 4) kaede.SetFace("smile_0");
		else if (_no == 3) kaede.SetFace("smile_1");
	}

	void ClearSerif() {
		// Each call shows the line keyed by the current count, then raises the count: call 0 opens
		// the solo window with Kaede's plate and the advance button, and call 1 removes the
		// advance button and sets clearFlag so WordsClose can start StageClear.
		serifManager.EnableUpSerif(serifManager.Serif["クリアSerif" + clearSerifCount], "kaede");

		if (clearSerifCount == 0) {
			clearTalking = true;
			serifManager.EnableSerif("solo");
			serifManager.SetNamePlate("kaede");
			serifManager.EnabledAdbanceBtn();
		} else if (clearSerifCount == 1) {
			serifManager.DisabledAdbanceBtn();
			clearFlag = true;
		}
		clearSerifCount++;
	}

	void KaedeConversation() {
		// Three steps keyed by the counter: step 0 opens the window and sets isKaedeConversation
		// so WordsAdbance comes back here, step 1 changes the face and hides the plate, and step 2
		// sets the end flag and returns before the increment, so the counter stays at 2.
		serifManager.SetText(serifManager.Serif["楓会話0_" + kaedeConversationCount]);
		if (kaedeConversationCount == 0) {
			serifManager.EnableSerif("solo");
			serifManager.EnabledAdbanceBtn();
			isKaedeConversation = true;
		}
		else if (kaedeConversationCount == 1) {
			kaede.SetFace("smile_0");
			serifManager.HideNamePlate();
		}
		else if (kaedeConversationCount == 2) {
			serifManager.SetNamePlate("takahiro");
			serifManager.DisabledAdbanceBtn();
			isKaedeConversation = false;

			flagManager.Flag["楓会話終了"] = true;
			return;
		}
		kaedeConversationCount++;
	}

	/// <summary>
	/// Each of these shows one fixed Serif entry with the name argument "takahiro".
	/// </summary>
	void ItemPictureSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["写真6"], "takahiro");
	}

	void HowToSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["どうしたら"], "takahiro");
	}

	void UpLovePointSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["好感度Upセリフ"], "takahiro");
	}

	void BearSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["くまぬいぐるみ"], "takahiro");
	}

	void DriverSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["ドライバー"], "takahiro");
	}

	/// <summary>
	/// Shown when ItemKey is tapped; picking the key up goes through Item3 and GetKey instead.
	/// </summary>
	void Shelfkey() {
		serifManager.EnableUpSerif(serifManager.Serif["引出しの鍵"], "takahiro");
	}

}
