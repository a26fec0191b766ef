/*
 * Runs another stage room with the same dispatch pattern: TouchAction and TouchAction2D send
 * tapped transforms, by name, to handlers for a five-digit number lock, three dirty pictures, a
 * ring, a towel and the character. The pictures form a chain: each needs UseItemCheck to accept
 * one of four towel names, is cleaned once with a cross-fade to a new sprite, and each cleaning
 * gives out the next item through ItemSetTowelWithCleanCount. Matching the lock enables the living
 * box, and handing over the photo starts the two-line clear dialogue whose close button starts
 * StageClear. State sits in private flags and counters, with managers found in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameManager_St8 : MonoBehaviour {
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
	public tk2dSprite[] tenkeyNumber;
	public tk2dSprite bgLivingPicture;
	public tk2dSprite livingPicture;
	public tk2dSprite bgToiletPicture;
	public tk2dSprite toiletPicture;
	public tk2dSprite bgBedRoomPicture;
	public tk2dSprite bedRoomPicture;
	public GameObject livingBox;
	public GameObject bgRing;

	/// <summary>
	/// Latch that limits the information light flash to one time.
	/// </summary>
	bool isFlashed;

	bool isGetTowel;
	bool isGetRing;
	bool isGetPicture;

	bool isCleanliving;
	bool isCleanToilet;
	bool isCleanBedRoom;

	/// <summary>
	/// Number of pictures cleaned, 0 to 3; it picks which item ItemSetTowelWithCleanCount gives.
	/// </summary>
	int clearnCount;

	int preRandomNo;

	bool isSetRecollectionText;

	bool clearFlag;
	bool clearTalking;
	int clearSerifCount;
	
	int kaedeConversationCount;
	bool isKaedeConversation;

	/// <summary>
	/// Five digit counters, each 0 to 9, compared with answer after every tap.
	/// </summary>
	int[] tapCount = {0, 0, 0, 0, 0,};
	int[] answer = {1, 4, 6, 9, 3,};

	// Use this for initialization
	void Start () {
		// Each manager is found by GameObject name; a missing object makes Find return null, and
		// Start throws here.
		flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
		btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
		serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
		itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();

		LoveItemSetter();

		if (!isSetRecollectionText) {
			// Invoke calls the method by its name string, so renaming SetRecollectionText breaks
			// it without a compile error.
			Invoke("SetRecollectionText", 0.1f);
		}
	}

	void LoveItemSetter() {
		// When love point check 7 passes, the background ring object is deactivated.
		if (flagManager.LovePointCheckOne(7)) bgRing.SetActive(false);
	}

	public void ReleaseArchive() {
		// Exact string comparison; only this exact text releases archive 6.
		if (uiManager.PlayerInputText == "11月15日") {
			print("Success Test ===== ");

			//キー入力の受け付けを終了
			uiManager.inputForm.collider2D.enabled = false;

			//次ステージの解放
			flagManager.SetArchiveReleasedFlag(6);

			//開放のアニメーションを再生
			uiManager.ReleaseArchiveAction(6);
		}
	}

	/// <summary>
	/// Started by its name string from TouchAction2D, so the name must stay StageClear; it hides
	/// the speech window and every active button before EnableClearBtn.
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
	/// Fade in over 0.3 s, wait until 1.2 s, then fade out over 0.6 s; the defence is released only
	/// in the fade-out callback, about 1.8 s in.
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
	/// The first matching branch wins, so the Contains checks for ItemPicture8 and ItemTowel catch
	/// any longer name holding that text before the exact-name checks below.
	/// </summary>
	public void TouchAction(Transform _hit) {
		if (_hit.name.Contains("Character_")) SetCharactorsSerif(_hit);
		else if (_hit.name.Contains("ItemPicture8")) ItemPictureSerif();
		else if (_hit.name == "ItemRing") RingSerif();
		else if (_hit.name.Contains("ItemTowel")) TowelSerif();
		else if (_hit.name.Contains("TenkeyBtn")) OperateTenkey(_hit);
		else if (_hit.name == "GetPicture") GetPicture(_hit);
		else if (_hit.name == "Item0") GetRing();
		else if (_hit.name == "AlphabetTowel") GetAlphabetTowel(_hit);
		else if (_hit.name == "UpPicture_Scenery") CleanLivingPicture();
		else if (_hit.name == "ToiletPicture") CleanToiletPicture();
		else if (_hit.name == "BedRoomPicture") CleanBedRoomPicture();
	}

	public void TouchAction2D(Transform _2Dhit) {
		// WordsAdbance goes to the Kaede conversation while it runs and otherwise to the clear
		// dialogue; with neither flag set, the tap does nothing.
		if (_2Dhit.name == "WordsAdbance" && isKaedeConversation) KaedeConversation();
		else if (_2Dhit.name == "WordsAdbance" && clearTalking) ClearSerif();
		else if (_2Dhit.name == "WordsClose" && clearFlag) StartCoroutine("StageClear");
		else if (_2Dhit.name == "BtnRight" || _2Dhit.name == "BtnLeft") {
			WhereToFlasn();
		}
	}

	void WhereToFlasn() {
		if (isFlashed) return; 
		// Here the flash condition is room state 0, and it fires once.
		if (btnManager.stateNo == 0) {
			//緊急事態フラッシュ
			uiManager.FlashInformationLight(uiManager.informationLight);
			isFlashed = true;
		}
	}

	void GetAlphabetTowel(Transform _hit) {
		// Hides the towel object and adds item 2, with its view as towel_1, one of the four names
		// the picture handlers accept.
		_hit.SetActive(false);
		itemManager.ItemGet(2);
		btnManager.GimmicItemAction("towel_1");
		isGetTowel = true;
	}

	void GetRing() {
		btnManager.GimmicItemAction("ring");
		isGetRing = true;
	}

	void GetPicture(Transform _hit) {
		// Adds item 1 and the photo_st8 view that SetCharactorsSerif checks before the ring.
		_hit.SetActive(false);
		itemManager.ItemGet(1);
		btnManager.GimmicItemAction("photo_st8");
		isGetPicture = true;
	}

	void CleanLivingPicture() {
		// With a towel accepted, a picture already cleaned does nothing at all; otherwise the used
		// towel leaves view, the dirty overlay fades to 0, the frame sprite cross-fades and the
		// count gives the next item. Without a towel, the line shown depends on whether the
		// picture is cleaned yet.
		if (itemManager.UseItemCheck("towel_1") || itemManager.UseItemCheck("towel_2") || itemManager.UseItemCheck("towel_3") || itemManager.UseItemCheck("towel_4")) {
			if (isCleanliving) return;
			AudioController.Play("towel_se");
			itemManager.UseItemViewDisable(itemManager.usedItemName);
			isCleanliving = true;

			StartCoroutine(MyEffect.AlphaFade(livingPicture, 0.6f, 0));
			StartCoroutine(ChangeSpriteFade(bgLivingPicture, "living_picture_ss_1"));

			clearnCount++;
			ItemSetTowelWithCleanCount();

		} else if (!isCleanliving) {
			serifManager.EnableUpSerif("この絵画汚れてるみたいだ･･･", "takahiro");

		} else {
			serifManager.EnableUpSerif("二人の男女が港にいる絵画だ\n上にJuicyと書いてある", "takahiro");
		}
	}

	void CleanToiletPicture() {
		// Same steps as CleanLivingPicture with this room's sprites; the order of cleaning doesn't
		// matter, since the count alone picks the next item.
		if (itemManager.UseItemCheck("towel_1") || itemManager.UseItemCheck("towel_2") || itemManager.UseItemCheck("towel_3") || itemManager.UseItemCheck("towel_4")) {
			if (isCleanToilet) return;
			AudioController.Play("towel_se");
			itemManager.UseItemViewDisable(itemManager.usedItemName);
			isCleanToilet = true;

			StartCoroutine(MyEffect.AlphaFade(toiletPicture, 0.6f, 0));
			StartCoroutine(ChangeSpriteFade(bgToiletPicture, "toilet_picture_2"));

			clearnCount++;
			ItemSetTowelWithCleanCount();

		} else if (!isCleanToilet) {
			serifManager.EnableUpSerif("この絵画汚れてるみたいだ･･･", "takahiro");

		} else {
			serifManager.EnableUpSerif("草原の絵画だ\n下にRookと書いてある", "takahiro");
		}
	}

	void CleanBedRoomPicture() {
		// Same steps again; cleaning this third picture last makes clearnCount 3 and gives item 5.
		if (itemManager.UseItemCheck("towel_1") || itemManager.UseItemCheck("towel_2") || itemManager.UseItemCheck("towel_3") || itemManager.UseItemCheck("towel_4")) {
			if (isCleanBedRoom) return;
			AudioController.Play("towel_se");
			itemManager.UseItemViewDisable(itemManager.usedItemName);
			isCleanBedRoom = true;

			StartCoroutine(MyEffect.AlphaFade(bedRoomPicture, 0.6f, 0));
			StartCoroutine(ChangeSpriteFade(bgBedRoomPicture, "bedroom_kaiga_1"));

			clearnCount++;
			ItemSetTowelWithCleanCount();

		} else if (!isCleanBedRoom) {
			serifManager.EnableUpSerif("この絵画汚れてるみたいだ･･･", "takahiro");

		} else {
			serifManager.EnableUpSerif("リンゴとイチジクの絵画だ\n下にSunと書いてある", "takahiro");
		}
	}

	IEnumerator ChangeSpriteFade(tk2dSprite sprite, string _name) {
		// Holds the defence, fades out over 0.6 s, and waits 0.75 s so the fade has ended before
		// the sprite swap; it then fades back in over 0.3 s and releases the defence in that
		// callback.
		btnManager.EnableDefence();

		StartCoroutine(MyEffect.GoAlpha_tk2d_0(sprite, 0.6f, () => {
		}));
		yield return new WaitForSeconds(0.75f);
		sprite.SetSprite(_name);
		StartCoroutine(MyEffect.GoAlpha_tk2d_255(sprite, 0.3f, () => {
			btnManager.DisableDefece();
		}));
	}

	void ItemSetTowelWithCleanCount() {
		// The first cleaning gives item 3, the second item 4 and the third item 5; a count above 3
		// gives nothing.
		if (clearnCount == 1) {
			itemManager.ItemGet(3);
		} else if (clearnCount == 2) {
			itemManager.ItemGet(4);
		} else if (clearnCount == 3) {
			itemManager.ItemGet(5);
		}
	}

	void OperateTenkey(Transform _hit) {
		// The index comes from the digits after TenkeyBtn, giving 0 to 4 for five buttons; a
		// non-numeric suffix throws a FormatException, and a larger index throws an
		// IndexOutOfRangeException.
		int i = int.Parse(_hit.name.Substring("TenkeyBtn".Length));
		tapCount[i]++;

		// Wraps 10 back to 0, so each digit shows sprite t_0 to t_9; ten taps from 0 return to
		// t_0.
		if (tapCount[i] == 10) tapCount[i] = 0;
		tenkeyNumber[i].SetSprite("t_" + tapCount[i]);

		AnswerChecker();
	}

	void AnswerChecker() {
		// Compares all five counters in order after every tap; only the tap that completes the
		// full code passes.
		if (answer.SequenceEqual(tapCount)) Match();
	}

	void Match() {
		// Locks the combination by disabling the lock and each button collider, and makes the
		// living box tappable.
		tenkey.collider.enabled = false;
		livingBox.collider.enabled = true;
		serifManager.OpenTenkeySerif();
		DisableTenkeyBtnCollider();
	}

	void DisableTenkeyBtnCollider() {
		for (int i = 0; i < tenkeyBtn.Length; i++) {
			tenkeyBtn[i].collider.enabled = false;
		}
	}

	void SetCharactorsSerif(Transform _hit) {
		// Ignored while the conversation flag is set or a text window is open.
		if (flagManager.Flag["会話"] || serifManager.isActiveTextWindow) return;

		// The photo comes first: it starts the clear dialogue and disables the character collider;
		// the ring sets love item flag 7; with neither, a random line shows.
		if (isGetPicture && itemManager.UseItemCheck("photo_st8")) {
			itemManager.UseItemViewDisable("photo_st8");
			kaede.SetFace("smile_0");
			ClearSerif();

			_hit.collider.enabled = false;

		} else if (isGetRing && itemManager.UseItemCheck("ring")) {
			itemManager.UseItemViewDisable("ring");
			flagManager.SetLoveItemHandedFlag(7);
			serifManager.EnableUpSerif(serifManager.Serif["好感度Upセリフ"], "kaede");
			kaede.SetFace("smile_0");

		} else {
			RandomSerif();
		}
	}

	void RandomSerif() {
		// Gives 0 to 5 and redraws on a repeat of the previous index; index 5 gets no face change
		// in RandomNoByFace, so the previous face stays.
		int i = Random.Range(0, 6);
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

	void RandomNoByFace(int _no) {
		// Maps 0 to normal_ase, 1, 2 and 4 to smile_0, and 3 to smile_1.
		if (_no == 0) kaede.SetFace("normal_ase");
		else if (_no == 1 || _no == 2 || _no == 4) kaede.SetFace("smile_0");
		else if (_no == 3) kaede.SetFace("smile_1");
	}

	void ClearSerif() {
		// Call 0 opens the solo window with the advance button and sets clearTalking, and call 1
		// removes the button and sets clearFlag so WordsClose can start StageClear.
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
		// Step 0 opens the window and sets isKaedeConversation, step 1 changes the face and hides
		// the plate, and step 2 ends it and sets the end flag, returning before the increment.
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
		serifManager.EnableUpSerif(serifManager.Serif["写真7"], "takahiro");
	}

	void HowToSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["どうしたら"], "takahiro");
	}

	void UpLovePointSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["好感度Upセリフ"], "takahiro");
	}

	void OutletPatternSerof() {
		serifManager.EnableUpSerif(serifManager.Serif["変な模様が"], "takahiro");
	}

	void MemorialBubbleSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["シャボン玉"], "takahiro");
	}

	void WasherSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["洗剤だ"], "takahiro");
	}

	void HangerSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["歪んだハンガー"], "takahiro");
	}

	void ItemPenSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["ペンだ"], "takahiro");
	}

	void TowelSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["タオルだ"], "takahiro");
	}

	void BedRoomPictureSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["寝室絵"], "takahiro");
	}

	void LivingPictureSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["リビング絵"], "takahiro");
	}

	void ToiletPictureSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["トイレ絵"], "takahiro");
	}

	/// <summary>
	/// Shown when ItemRing is tapped; picking the ring up goes through Item0 and GetRing instead.
	/// </summary>
	void RingSerif() {
		serifManager.EnableUpSerif(serifManager.Serif["指輪だ"], "takahiro");
	}

}
