// What every stage scene st1..st10 holds: the managers, the rooms, the words window, the menu, the item box and the clear screen.
using UnityEngine;

class Stage
{
	/// <summary>
	/// Assigned to UIManager.archiveAnswer further down. Its eight entries line up by index with
	/// the eight hint strings built for um.hittext.
	/// </summary>
	public static readonly string[] ArchiveAnswers = { "7月21日", "4月1日", "5月", "7月4日", "りんご", "くまのぬいぐるみ", "11月15日", "12月19日" };

	public GameObject gameManager, gimmic, gimmicItem, menu, words, kaedeCollider;
	public GameObject[] bg = new GameObject[7];
	public BtnManager btnManager;
	public UIManager uiManager;
	public SerifManager serifManager;
	public ItemManager itemManager;
	public FlagManager flagManager;
	public StageManager stageManager;

	// the stage's GameManager_StN is added on "GameManager" by the caller, which then fills its fields
	public static Stage Common(int no)
	{
		// Only Common fills a Stage. CloseUp, ItemCloseUp and KaedeUp rely on the gimmic,
		// gimmicItem and bg fields it sets, so Common has to be called before any of them.
		Stage s = new Stage();
		SceneBuilders.Camera2D();
		B.Add<AdManager>("Ad");
		s.flagManager = B.Add<FlagManager>("FlagManager");
		s.itemManager = B.Add<ItemManager>("ItemManager");
		s.serifManager = B.Add<SerifManager>("SerifManager");
		B.Set(B.Add<SerifDictionary>("SerifDictionary"), "serifManager", s.serifManager);
		s.btnManager = B.Add<BtnManager>("BtnManager");
		s.uiManager = B.Add<UIManager>("UIManager");
		s.stageManager = B.Add<StageManager>("StageManager");
		s.gameManager = B.Go("GameManager");

		// rooms and close-ups: BG0 in view, the other rooms and the close-ups out of view until BtnManager brings one in
		for (int i = 0; i < 7; i++) s.bg[i] = B.At(B.Go("BG" + i), 1000 * i, 0, B.Rooms);
		s.gimmic = B.At(B.Go("Gimmic"), -1000, 0, B.CloseUps);
		s.gimmicItem = B.At(B.Go("GimmicItem"), -1000, 0, B.CloseUps);
		B.FullScreen(B.Tap3D("MenuCollider", null, false), B.Covers);
		B.FullScreen(B.Tap3D("WordsCollider", null, false), B.Covers);
		B.FullScreen(B.Tap3D("FadeCollider"), B.Guards);
		// defence and uiDefence are kept in locals so they can be handed to BtnManager as
		// defenceCollier and uIDefenceCollider further down.
		GameObject defence = B.FullScreen(B.Tap3D("DefenceCollider", null, false), B.Covers);
		GameObject uiDefence = B.FullScreen(B.Tap2D("UIDefenceCollider", null, false), B.Guards);
		foreach (string b in new[] { "BtnLeft", "BtnRight", "BtnClose", "BtnReturn", "BtnClose2", "BtnRecollectionClose" }) B.Tap2D(b);

		// words window
		s.words = B.Go("Words");
		UISprite namePlate = B.Add<UISprite>("NamePlate", s.words);
		UILabel wordsText = B.Add<UILabel>("WordsText", s.words);
		B.Tap2D("WordsClose");
		B.Tap2D("WordsAdbance");
		B.Set(s.serifManager, "words", s.words);
		B.Set(s.serifManager, "namePlate", namePlate);
		B.Set(s.serifManager, "wordsText", wordsText);

		// item box
		GameObject itemBox = B.Go("ItemBox");
		// Ten slots named UseItem0 to UseItem9, the names and the count (SlotCount) that
		// ItemManager looks up. x runs from 90*0-180 = -180 to 90*9-180 = 630 in steps of 90.
		for (int i = 0; i < 10; i++) B.At(B.Tk2d("UseItem" + i, itemBox).gameObject, 90 * i - 180, 100, 0).AddComponent<BoxCollider>();
		B.Tap3D("LeftArrow");
		B.Tap3D("RightArrow");

		// menu
		s.menu = B.At(B.Go("Menu"), 0, 0, B.Ui);
		tk2dSprite btnMenu = B.Tk2d("BtnMenu");
		btnMenu.gameObject.AddComponent<BoxCollider>();
		tk2dSprite recollection = B.Tk2d("btn_recollection");
		recollection.gameObject.AddComponent<BoxCollider>();
		B.Tap3D("MenuClose", s.menu);
		B.Tap3D("btn_home", s.menu);
		B.Tap3D("btn_select", s.menu);
		B.Tap2D("BtnHint", s.menu);
		B.Tap2D("BtnHintClose").AddComponent<AdWebViewMenu>();
		// Stage 1 gets 0 folders, stage 5 gets 4, and stages 9 and 10 both get 8. The same count
		// sizes the three archive arrays on UIManager.
		int folders = Mathf.Clamp(no - 1, 0, 8);	// the archives released up to this stage
		for (int i = 0; i < folders; i++) {
			B.Tap3D("Folder" + i, s.menu);
			B.Tk2d("Rock" + i, s.menu);
			B.Tap3D("LaterSerif" + i, s.menu, false);
		}
		GameObject playerInput = B.At(B.Go("PlayerInput", null, false), 0, 0, B.Ui);
		UIInput inputForm = B.Go("InputForm", playerInput).AddComponent<UIInput>();
		inputForm.gameObject.AddComponent<BoxCollider2D>();
		UILabel hintText = B.Add<UILabel>("HintText", playerInput);
		UISprite closeInput = B.Tap2D("CloseInputWindowBtn", playerInput).GetComponent<UISprite>();
		B.Tap2D("SubmitPassWordBtn", playerInput);
		// On submit, the typed text goes to UIManager first, and then ReleaseArchive is sent to
		// the GameManager object. DontRequireReceiver keeps Unity from logging an error when no
		// script there has that method.
		B.Submits[inputForm] = () => {
			s.uiManager.ShowInputText(inputForm.value);
			s.gameManager.SendMessage("ReleaseArchive", SendMessageOptions.DontRequireReceiver);
		};

		// clear screen
		tk2dSprite overlay = B.Tk2d("ClearOverlay");
		// The clear overlay and clear button start with their colliders off and the button
		// unrendered, so neither takes taps when the scene opens.
		overlay.gameObject.AddComponent<BoxCollider>().enabled = false;
		B.FullScreen(overlay.gameObject, B.Covers);
		tk2dSprite clearBtn = B.Tk2d("ClearBtn");
		clearBtn.gameObject.AddComponent<BoxCollider>().enabled = false;
		clearBtn.renderer.enabled = false;
		GameObject closeBanner = B.Tap3D("CloseBigBannerBtn");
		closeBanner.SetActive(false);
		GameObject joint = B.At(B.Go("Joint"), 0, 0, B.Ui);
		tk2dSprite jointPicture = B.Tk2d("JointPicture", joint);
		B.Tap3D("btn_next", joint);
		B.Tap3D("btn_retry", joint);
		B.Tk2d("tk2dFade");

		// the fields a scene fills in the inspector
		BtnManager bm = s.btnManager;
		bm.flagManager = s.flagManager;
		bm.serifManager = s.serifManager;
		bm.uiManager = s.uiManager;
		bm.itemManager = s.itemManager;
		bm.stageManager = s.stageManager;
		bm.gameManager = s.gameManager;
		bm.menu = s.menu;
		bm.btnMenu = btnMenu;
		bm.recollectionBtn = recollection;
		bm.defenceCollier = defence;
		bm.uIDefenceCollider = uiDefence;

		UIManager um = s.uiManager;
		B.Set(um, "btnManager", bm);
		B.Set(um, "flagManager", s.flagManager);
		B.Set(um, "serifManager", s.serifManager);
		B.Set(um, "stageManager", s.stageManager);
		um.fadeAnime = B.Add<UISprite>("FadeAnime");
		B.FullScreen(um.fadeAnime.gameObject.AddComponent<BoxCollider2D>().gameObject, B.Guards);
		um.menuStageNo = new[] { B.Tk2d("MenuStageNo0", s.menu), B.Tk2d("MenuStageNo1", s.menu) };
		um.roomName = B.Tk2d("RoomName", null, "room_living");
		um.playerInput = playerInput;
		um.inputForm = inputForm;
		um.hintText = hintText;
		um.closeInputWindowBtn = closeInput;
		um.archiveFolder = new GameObject[folders];
		um.archiveRock = new GameObject[folders];
		um.archiveLaterCollider = new GameObject[folders];
		// Eight hint strings, index 0 to 7, one per archive, each built from its index.
		um.hittext = B.Many(8, i => "アーカイブ" + i + "のパスワードを入力してください");
		um.archiveAnswer = ArchiveAnswers;
		um.announseFrame = B.Add<UISprite>("AnnounseFrame");
		um.announseText = B.Add<UILabel>("AnnounseText", um.announseFrame.gameObject);
		um.tk2dAnnounseArrow = B.Tk2d("tk2dAnnounseArrow");
		um.NguiAnnounseArrow = B.Add<UISprite>("NguiAnnounseArrow");
		um.recollectionFrame = B.Add<UISprite>("RecollectionFrame", null);
		um.recollectionText = B.Add<UILabel>("RecollectionText", null);
		um.recollectionFrame.gameObject.SetActive(false);
		um.recollectionText.gameObject.SetActive(false);
		um.informationLight = B.Tk2d("InformationLight");
		um.informationLight.color = new Color(1, 1, 1, 0);	// the hint light: out until it flashes
		B.Watched.Add(um.informationLight);
		B.Set(um, "inActivs", new GameObject[0]);
		um.jointPicture = jointPicture;
		um.clearBtns = new[] { overlay, clearBtn };
		um.CloseBigBannerBtn = closeBanner;
		B.Set(um, "minWaitTime", 1f);
		B.Set(um, "maxWaitTime", 2f);
		um.fadeInSpeed = 0.5f;
		um.fadeOutSpeed = 0.5f;
		// Runs last, after every UIManager field above has been set.
		Extras.StageMenu(s);	// the TV, share/report/review, the toolbars and the banner
		return s;
	}

	// a close-up under "Gimmic", opened by tapping "Gimmic_"+name
	public GameObject CloseUp(string name, GameObject room = null)
	{
		// Only the tap target is placed in room. The close-up itself is always a child of gimmic,
		// so the shared name suffix, not the parent, ties the two together.
		B.Tap3D("Gimmic_" + name, room);
		return B.Go(name, gimmic);
	}

	// an item's close-up under "GimmicItem"
	public GameObject ItemCloseUp(string item)
	{
		// ItemManager.ShowItemUp looks for exactly this Item_ name under GimmicItem before it
		// opens a close-up, so an item without one is never shown up close.
		return B.Go("Item_" + item, gimmicItem);
	}

	// Kaede's close-up in the living room, with her hit box "Character_Kaede"
	public Kaede KaedeUp()
	{
		// The close-up is opened from the living room, bg[0]. kaedeCollider is set only here, so
		// it stays null in a stage that never calls KaedeUp.
		GameObject up = CloseUp("UpKanade", bg[0]);
		kaedeCollider = B.Tap3D("Character_Kaede", up);
		return Kaede(up);
	}

	public Kaede Kaede(GameObject parent)
	{
		GameObject go = B.Go("Kaede", parent);
		// The MeshRenderer and tk2dSprite are added before the Kaede component, so Kaede.Awake can
		// take this sprite as its face when the face field is empty.
		go.AddComponent<MeshRenderer>();
		go.AddComponent<tk2dSprite>().SetSprite("normal_1");
		Kaede kaede = go.AddComponent<Kaede>();
		kaede.knife = B.Tk2d("Knife", go).gameObject;
		// The knife starts hidden; Kaede.ShowKnifeAnime turns it on.
		kaede.knife.SetActive(false);
		return kaede;
	}
}
