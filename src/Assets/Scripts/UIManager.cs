/*
 * Drives the game's UI across scenes. On load it branches on the scene name: stage select unlocks
 * its buttons from saved clear flags, and any scene not in the named list is treated as a stage
 * and gets its stage number, hint, archive locks and a fade-in from black. Touch handlers pass hit
 * transforms to UIAction or UIAction2D, which route by object name to scene changes, hint and
 * share actions, dialogue lines, the TV icon toy, the item box scroll and the archive password
 * form. Scene changes share the screenchenge flag, so only the first request loads a scene. The
 * alpha coroutines at the end advance time at half speed, so a fade of sec seconds takes about
 * twice that.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Most fields are filled either by Start's stage-select branch or by its stage branch, so a member
/// is only usable in the kind of scene that set it.
/// </summary>
public class UIManager : Singleton<UIManager> {
	/// <summary>
	/// Found by name in Start only for stage select and stage scenes; ad calls in other scenes
	/// would find it unset.
	/// </summary>
	AdManager AM;
	[SerializeField]
	BtnManager btnManager;
	[SerializeField] FlagManager flagManager;
	[SerializeField] SerifManager serifManager;
	[SerializeField] StageManager stageManager;
	/// <summary>
	/// Taken from the scene name in Start; SetJointPicture, StageNoSetterOnMenu and the dialogue
	/// gates in UIAction all read it.
	/// </summary>
	public int nowStage;
	[SerializeField] public UISprite fadeAnime;
	AdWebViewMenu hintObj;
	GameObject itemBox;
	
	Vector3 itemBoxPos;
	/// <summary>
	/// Cleared while an item box tween runs and set again on completion, so taps during the 0.2 s
	/// slide are ignored.
	/// </summary>
	bool itemBoxMove = true;

	public GameObject reviewPopUpObj;
	Vector3 reviewPos;

	public tk2dSprite[] menuStageNo;

	/// <summary>
	/// Two distinct icon indexes in 0..3 chosen by SetIcon; GoToLink maps the pressed icon slot
	/// through this array into iconURL.
	/// </summary>
	int[] iconNo = new int[2];

	/// <summary>
	/// One-shot guard shared by Next_Secene, Retry_Secene and SelectSecene; once set, later scene
	/// requests in this scene do nothing until a new scene loads.
	/// </summary>
	bool screenchenge = false;
	/// <summary>
	/// Enabled while fading to block touches; Start disables it when the opening fade ends.
	/// </summary>
	GameObject fadeCollider;

	// ===== InGame ================
	public tk2dSprite roomName;
	
	public GameObject playerInput;
	public UIInput inputForm;
	public UILabel hintText;

	public UISprite		closeInputWindowBtn;
	/// <summary>
	/// These three arrays are parallel by archive index; Start fills them in the loop bounded by
	/// archiveFolder.Length.
	/// </summary>
	public GameObject[] archiveFolder;
	public GameObject[] archiveRock;
	public GameObject[] archiveLaterCollider;


	//		ふきだしサーフィス
	public UISprite announseFrame;
	public UILabel	announseText;
	public tk2dSprite tk2dAnnounseArrow;
	public UISprite NguiAnnounseArrow;
	//		====================

	//		追加要素:メモトリ
	public UISprite	recollectionFrame;
	public UILabel	recollectionText;
	//		====================

	public tk2dSprite informationLight;



	/// <summary>
	/// Objects switched on in Awake for stage scenes only.
	/// </summary>
	[SerializeField] GameObject[] inActivs;

	public tk2dSprite jointPicture;
	public tk2dSprite[] clearBtns;               	// [0]はクリア画面　[1]はクリアボタン
	public GameObject CloseBigBannerBtn;   			//	クリアボタン用
// --------------------------------------------
//		テレビアニメーション
	public tk2dSprite[] tvLight;
	public tk2dSprite[] tvIcon;

	[SerializeField]
	float minWaitTime;
	[SerializeField]
	float maxWaitTime;

	public float fadeInSpeed;
	public float fadeOutSpeed;
	public string PlayerInputText;
	public string[] iconURL;
	public GameObject askWindow;
	/// <summary>
	/// 0 or 1, parsed from the pressed "AppIcon" object name in ShowAskWindow.
	/// </summary>
	int pushedIconNo;
	public bool isOnTv; //TvSwtichフラグ
// --------------------------------------------
	
	// --------------------------------------------
	//		ヒントエリア
	public string[] hittext;
	/// <summary>
	/// Set by GetTouchedFolderNo before the form opens; RereaseArchive uses it to pick the answer
	/// to check, so the folder tap must come first.
	/// </summary>
	int touchedFolderNo;
//		ハードコード("ARCHIVE_C") アーカイブの密室アーカイブの答え
	[Multiline]
	public string[] archiveAnswer;
	// --------------------------------------------

	public bool	isShowInputForm = false;	// textField.isSelected


	/// <summary>
	/// Only the default case, meaning a stage scene, activates inActivs; every named scene is left
	/// as is.
	/// </summary>
	void Awake()
	{	
		switch(Application.loadedLevelName)
		{
		case Scenes.TITLE://"Title":
			break;
		case Scenes.OP://"OP":
			break;
		case Scenes.STAGESELECT://"StageSelect":
			break;
		case Scenes.BADEND://"BadEnd":
			break;
		case Scenes.ARCHIVE: //"Archive":
			break;
		case Scenes.TRUEEND://"TrueEnd":
			break;
		case Scenes.ED://"ED":
			break;
		default:
			Avtivation();
			break;
		}

	}
	/// <summary>
	/// Null entries are skipped, and objects already active are left untouched.
	/// </summary>
	void Avtivation()
	{
		for(int i=0; i<inActivs.Length; i++)
		{
			if(inActivs[i] != null)
			{
				if(inActivs[i].activeSelf != true)
				{
					inActivs[i].SetActive(true);
				}
			}
		}
	}
	void Start()
	{
		switch(Application.loadedLevelName)
		{
		case Scenes.TITLE:
			break;
		case Scenes.OP:
			break;
		case Scenes.STAGESELECT:                //=== StageSelect ====
			
			// Stage select branch: gathers ten button, cover, number and heart objects by numbered
			// names such as "st3" and "StCover3".
			AM = GameObject.Find("Ad").GetComponent<AdManager>();

			GameObject[] StageBtn   = new GameObject[10];
			GameObject[] StageCover = new GameObject[10];
			tk2dSprite[] tk2dSpriteStageNo = new tk2dSprite[10];
			GameObject[] StageClear = new GameObject[10];
			
			for(int i = 0; i < StageBtn.Length;i++)
			{
				// アウトガイド用
				StageBtn[i]   	 = GameObject.Find("st"+(i+1));
				// アウトガイド隠し
				StageCover[i] 	 = GameObject.Find("StCover"+(i+1));
				
				tk2dSpriteStageNo[i] = GameObject.Find("No"+(i+1)).GetComponent<tk2dSprite>();
				
				// アウトガイドのハート
				StageClear[i] 	 = GameObject.Find("ClearHart"+(i+1));
				
			}
			
			// Clearing stage i+1 unlocks the next button. For example, if "ClearStage2" is "Clear"
			// at i = 1, then st3 gets its collider back and StCover3 is hidden. Stage 1 is never
			// locked here.
			for(int i = 0; i < StageBtn.Length; i++)
			{
				string check = PlayerPrefs.GetString("ClearStage"+(i+1),string.Empty);
				
				print("i ============"+(i+1)+"         "+check);
				
				tk2dSpriteStageNo[i].SetSprite("n_"+(i+1));
				
				if(check == "Clear")
				{
					
					// At i = 9 there is no eleventh stage to unlock, so the loop stops instead of
					// indexing past the arrays.
					if(i == 9)
					{
						
						break;
						
					}else
					{
						
						StageBtn[i+1].collider.enabled = true;
						StageCover[i+1].SetActive(false);
					}
					
				}
			}

			// Hearts use 0-based keys ("loveItem0" for the first heart), unlike the 1-based
			// ClearStage keys above.
			for(int i=0; i<StageClear.Length; i++)
			{
				if(PlayerPrefs.GetString("loveItem"+i.ToString())=="handed")
				{
					StageClear[i].renderer.enabled = true;
				}
			}

		break;
		case Scenes.BADEND://"BadEnd":
		break;
		
		case Scenes.ARCHIVE: //"Archive":
		break;
		
		case Scenes.TRUEEND://"TrueEnd":
		break;
		
		case Scenes.ED://"ED":
		break;
		
		default:
			// Stage branch: resolves the managers, stage objects and archive parts in the scene.
			AM = GameObject.Find("Ad").GetComponent<AdManager>();	// アドマネージャ
			flagManager		= Singleton<FlagManager>.Instance;
			serifManager	= Singleton<SerifManager>.Instance;

			// Drops the first two characters of the scene name; a scene named "st5" yields 5. A
			// name whose tail is not an integer would throw here.
			nowStage =	int.Parse(Application.loadedLevelName.Substring(2));
			hintObj = GameObject.Find("BtnHintClose").GetComponent<AdWebViewMenu>();
			hintObj.HintShow(nowStage);
			itemBox = GameObject.Find("ItemBox");


			fadeCollider	=	GameObject.Find("FadeCollider");
		
			for(int i=0; i<archiveFolder.Length; i++)
			{
				archiveFolder[i]		= GameObject.Find("Folder"+i.ToString());
				archiveRock[i]			= GameObject.Find("Rock"+i.ToString());
				archiveLaterCollider[i]	= GameObject.Find("LaterSerif"+i.ToString());
			}

		
			// On stage 5 this shows the "photo_st5" picture; other stages build the name from
			// nowStage.
			SetJointPicture("photo_st5");
			
			StageNoSetterOnMenu();
			// Fades the black overlay from opaque to clear over about 2.2 s. Only then are the
			// touch blocker and button defence released, so input stays locked during the fade.
			StartCoroutine(GoAlpha0(fadeAnime, 1.1f, delegate(){
	// 		Animation 初期化
				fadeAnime.gameObject.SetActive(false);
				fadeCollider.collider.enabled = false;	// タッチ防止外す
				btnManager.DisableDefece();
				}) );

	// 追加項目：アーカイブ新着情報アニメ===================================
			ShowControlArhiveRock();
			MyException.InVisible(informationLight);
	// ===================================================================
		
			break;
		}
	}
	/// <summary>
	/// Activates the sprite, fades it to alpha 0, then turns off its 3D and 2D colliders so the
	/// hidden sprite stops catching touches.
	/// </summary>
	public void StartFadeEffect(UISprite _sprite, float _time = 1f)
	{
		if(_sprite.gameObject.activeSelf != true)
		{
			_sprite.gameObject.SetActive(true);
		}
		StartCoroutine(MyEffect.AlphaFade( _sprite, _time, 0, delegate(){
			if(_sprite.collider != null)
			{
				_sprite.collider.enabled = false;
			}
			if(_sprite.collider2D != null)
			{
				_sprite.collider2D.enabled = false;
			}

		}));
	}
	/// <summary>
	/// Colliders are enabled before the fade to 255 starts, so the sprite blocks touches from the
	/// first frame of its fade-in.
	/// </summary>
	public void EndFadeEffect(UISprite _sprite, float _time = 1f)
	{
		if(_sprite.gameObject.activeSelf != true)
		{
			_sprite.gameObject.SetActive(true);
		}
		if(_sprite.collider != null)
		{
			_sprite.collider.enabled = true;
		}
		if(_sprite.collider2D != null)
		{
			_sprite.collider2D.enabled = true;
		}
		StartCoroutine(MyEffect.AlphaFade( _sprite, _time, 255, null));
	}
// ====================================================================			
//		クリアボタンが出現するアニメーション
// ====================================================================
	public IEnumerator EnableClearBtn()
	{
		print("クリアボタンを表示");
		// A random delay between the serialized bounds. During it the defence collider is on and
		// the buttons are disabled, so the clear screen can't be skipped early.
		float time = Random.Range(minWaitTime, maxWaitTime);
		btnManager.EnableDefence();
		btnManager.DisableBtns();
		MyException.VailCollider(clearBtns[0]);
		clearBtns[0].color = new Color(0, 0, 0, 0.75f);
		MyException.Show(clearBtns[1]);
		// After the wait, input is restored, the big banner is shown, and its close button is
		// activated.
		yield return new WaitForSeconds(time);
		btnManager.DisableDefece();
		AM.AdShowBigBanner();
		CloseBigBannerBtn.SetActive(true);
	}
	/// <summary>
	/// Handles the banner close button: deactivates it, hides the banner and re-enables the clear
	/// button's collider, which EnableClearBtn left without one.
	/// </summary>
	void HideRectangleAd(Transform _hit)
	{
		MyException.SetActive(_hit, false);
		AM.AdHideBigBanner();
		MyException.VailCollider(clearBtns[1]);
		Debug.Log("Move it the hide Bigbanner on joint");
	}
// ====================================================================
	public void DisableClearBtn()
	{
		// Removes both clear sprites and saves through the stage manager.
		AudioController.Play("clear_btn_se");
		MyException.SetActive(clearBtns[0], false);
		MyException.SetActive(clearBtns[1], false);
		stageManager.Save();
	}
	/// <summary>
	/// Writes every progress flag as done: 10 stages cleared, 10 love items handed and 8 archives
	/// released.
	/// </summary>
	void TestMode()
	{
		for(int i = 0; i < 10; i++)
		{
			PlayerPrefs.SetString("ClearStage" + (i + 1) , "Clear");
		}
		for(int i=0; i<10; i++)
		{
			PlayerPrefs.SetString("loveItem"+i.ToString(), "handed");
		}
		for(int i=0; i<8; i++)				//		アーカイブリリース
		{
			PlayerPrefs.SetString("archiveState"+i.ToString(), "released");
		}
	}
// 追加項目：アーカイブ新着情報アニメ===================================	
	public void FlashInformationLight(tk2dSprite _sprite)
	{
		// Chains two fades: up to 255 at fadeInSpeed, then back to 0 at fadeOutSpeed from the
		// first fade's callback.
		FadeInInformationLight(_sprite);
	}
	void FadeInInformationLight(tk2dSprite _sprite)
	{
		StartCoroutine(MyEffect.AlphaFade(_sprite, fadeInSpeed, 255, delegate(){
			FadeOutInformationLight(_sprite);
			}) );
	}
	void FadeOutInformationLight(tk2dSprite _sprite)
	{
		StartCoroutine(MyEffect.AlphaFade(_sprite, fadeOutSpeed, 0, delegate(){
			}) );
	}
	//	===================================================================
	void StageNoSetterOnMenu()
	{
		string stage = nowStage.ToString();
	
		// Single-digit stages use one number sprite and hide the second. Stage 10 shows "1" and
		// "0" side by side. Values above 10 change nothing.
		if(nowStage < 10)
		{
			menuStageNo[0].SetSprite("n_" + stage);
			menuStageNo[1].renderer.enabled = false;
		}
		else if(nowStage == 10)
		{
			menuStageNo[1].renderer.enabled = true;
			menuStageNo[0].SetSprite("n_1");
			menuStageNo[1].SetSprite("n_0");
		}
	}
	void ShowControlArhiveRock()
	{
		for(int i=0; i<archiveRock.Length; i++)
		{
			// アーカイブリリースフラグ参照
			if(PlayerPrefs.GetString("archiveState"+i.ToString()) == "released")
			{
				// Mirrors ReleaseArchiveAction for archives saved as "released": lock hidden,
				// folder untouchable, later-read line enabled. It leaves the input form and flags
				// alone.
				archiveRock[i].renderer.enabled = false;
				archiveFolder[i].collider.enabled = false;
				archiveLaterCollider[i].collider.enabled = true;
			}
		}
	}
	//===================================================================
	void LaterReadArchive()
	{
//			後で読もうのセリフ	ナレーター↓
		serifManager.EnableUpSerif("今は読んでる場合じゃないな…\n早く脱出しないと", "takahiro");
	}
	
	/// <summary>
	/// Only stores the text; nothing shown here reads PlayerInputText.
	/// </summary>
	public void ShowInputText(string _text)
	{
		print(" playerInput ======= " + _text);
		PlayerInputText = _text;
	}

// 追加要素メモトリ
	public void EnableRecollection()
	{
		MyException.SetActive(recollectionFrame, true);
		recollectionText.gameObject.SetActive(true);
	}
	public void DisableRecollection()
	{
		MyException.SetActive(recollectionFrame, false);
		recollectionText.gameObject.SetActive(false);
	}
	public void SetRecollectionText(string _text)
	{
		recollectionText.text = _text;
	}

/////////////////////////////////
//		絵画関係				//
/////////////////////////////////
	// JointReaction.cs参照
	public void SetJointPicture(string _text = "photo_st5")
	{
		// Stage 10 keeps whatever picture is set, and stage 5 takes the caller's sprite name. For
		// example, nowStage 3 gives "photo_st3".
		string stage = nowStage.ToString();
		
		if(nowStage == 10)
		{
			return;
		}else if(nowStage == 5)
		{
			jointPicture.SetSprite(_text);
		}
		else
		{
			jointPicture.SetSprite("photo_st"+stage);
		}
	}


/////////////////////////////////
//	Tag“UIAction” === == = //
/////////////////////////////////
	public void UIAction(Transform _hit)
	{
		// Routes a tapped object by its name. Several cases show a flavour line from the dialogue
		// manager unless the current stage uses that object for its puzzle.
		string _hitName = _hit.name;
	
		switch(_hitName)
		{
			//==== MainMenu/Menu =========
		case Btns2D.BTN_HOME://"BtnHome":
		case Btns.BTN_HOME://"btn_home":
			
			StartCoroutine(SelectSecene(Scenes.TITLE));//"Title"));
			break;
		case Btns2D.BTN_START://"BtnStart":
			StartCoroutine(SelectSecene("Op"));
			break;
		case Btns2D.BTN_SELECT://"BtnSelect":
		case Btns.BTN_SELECT://"btn_select":
			StartCoroutine (SelectSecene (Scenes.STAGESELECT));//"StageSelect" ));
			break;
		case Btns2D.BTN_HINT://"BtnHint":
			HintView(true);
			break;
		case "BtnHintClose":
			HintView(false);
			break;
		case "btn_next":
			StartCoroutine (Next_Secene());
			break;
		case "btn_retry":
			StartCoroutine (Retry_Secene());
			break;
		case "BtnLine":
			StartCoroutine (Line());
			break;
		case "BtnTwitter":
			break;
		case "BtnReport":
			StartCoroutine (Report());
			break;
		case "BtnReview":
			StartCoroutine (Review());
			break;
		case "BtnReviewClose":
			ReviewClose();
			break;
		case Btns2D.BTN_ARROW_LEFT://"LeftArrow":
		case Btns2D.BTN_ARROW_RIGHT://"RightArrow":
			// Passes the first letter, "L" or "R", to ItemMove.
			ItemMove(_hitName.Substring(0,1));
			break;
/* ====== GameMain/GameArea =========== =============== === == = =
 */
		case Btns2D.CLEAR_BTN://"ClearBtn":
			DisableClearBtn();
			break;
		case "CloseBigBannerBtn":
			HideRectangleAd(_hit);
			break;
		case "TvSwitch":
			TvSwtich();
			break;
		case UI_Num.UP_PICTURE_GIRL://"UpPicture_Girl":
			serifManager.EnableUpSerif("少女の絵画だ\n不気味だな･･･", "takahiro");
			break;
		case UI_Num.UP_PICTURE_SCENERY://"UpPicture_Scenery":
		case UI_Num.UP_PICTURE_TOILET://"ToiletPicture":
		case UI_Num.UP_PICTURE_BEDROOM://"BedRoomPicture":
			// On stage 8 and later these pictures give no line.
			if(nowStage >= 8)
			{
				break;
			}
			serifManager.EnableUpSerif("この絵画汚れてるみたいだ･･･", "takahiro");
			break;
		case UI_Num.BG_LIVING_FLOWER://"BgLivingFlower":

			if(nowStage == 10)
			{
				break;
			}
			serifManager.EnableUpSerif("紫の花が植えてある植木鉢だ", "takahiro");
			break;

		case UI_Num.BG_ONEROOM_FLOWER://"BgOneRoomFlower":
			
			if(nowStage == 10)
			{
				break;
			}
			serifManager.EnableUpSerif("黒い花が植えてある植木鉢だ", "takahiro");
			break;

		case UI_Num.BG_BEDROOM_FLOWER://"BgBedRoomFlower":
			
			if(nowStage == 10)
			{
				break;
			}
			serifManager.EnableUpSerif("赤い実が植えてある植木鉢だ", "takahiro");
			break;

		case UI_Num.UNWANT_WATER://"UnWantWater":
			
			if(nowStage == 4)
			{
				break;
			}
			serifManager.EnableUpSerif("水道だ\n水は出るみたいだけど\n今はいいか", "takahiro");
			break;
		case UI_Num.BTN_VALVE://"ShowerSwitch":

			if(nowStage == 5)
			{
				break;
			}
			serifManager.EnableUpSerif("シャワーだ\n水は出るみたいだけど\n今はいいか", "takahiro");
			break;

		case "MirrorSerif":
			
			if(nowStage == 5)
			{
				break;
			}
			serifManager.EnableUpSerif("鏡だ\n後ろの壁が写っているみたい", "takahiro");
			break;
		case UI_Num.DUST://"Dust":
			if(nowStage == 10)
			{
				break;
			}
			serifManager.EnableUpSerif("ゴミが捨ててある", "takahiro");
			break;
		case "AppIcon0":
		case "AppIcon1":
			ShowAskWindow(_hit);
			break;
		case "GoToLink":
			// The pressed slot, 0 or 1, picks a random icon index, which picks the link to open.
			Application.OpenURL(iconURL[iconNo[pushedIconNo]]);
			HideAskWindow();
			break;
		case "NoThank":
			HideAskWindow();
			break;
		default:
			// Any other name containing "LaterSerif" gives the "read it later" line; names
			// containing "Folder" open the password form for that folder.
			if(_hitName.Contains("LaterSerif"))
			{
				LaterReadArchive();
			}
			else if(_hitName.Contains("Folder"))
			{
				GetTouchedFolderNo(_hit);
			}
			break;
		}
	}
	//==================================================================
	// T_Clock.csでも使用
	public void UIAction2D(Transform _hit2D)
	{
		// Same menu routing as UIAction, plus the archive password buttons, stage buttons and room
		// arrows. BtnTwitter works here but does nothing in UIAction.
		string _hitName = _hit2D.name;
		
		switch(_hitName)
		{
			//==== MainMenu/Menu =========
		case Btns2D.BTN_HOME://"BtnHome":
		case Btns.BTN_HOME://"btn_home":
			
			StartCoroutine(SelectSecene(Scenes.TITLE));
			break;
		case Btns2D.BTN_SELECT://"BtnSelect":
		case Btns.BTN_SELECT://"btn_select":
			StartCoroutine (SelectSecene (Scenes.STAGESELECT));
			break;
		case Btns2D.BTN_HINT://"BtnHint":
			HintView(true);
			break;
		case "BtnHintClose":
			HintView(false);
			break;
		case "BtnLine":
			StartCoroutine (Line());
			break;
		case "BtnTwitter":
			StartCoroutine (Tweet());
			break;
		case "BtnReport":
			StartCoroutine (Report());
			break;
		case "BtnReview":
			StartCoroutine (Review());
			break;
		case "BtnReviewClose":
			ReviewClose();
			break;
			/* ====== GameMain/GameArea =========== =============== === == = =
			 */
			
		

		
		case Btns2D.SUBMIT_PASSWORD_BTN://"SubmitPassWordBtn":
			RereaseArchive();
			break;
		case Btns2D.CLOSE_INPUT_WINDOW_BTN://"CloseInputWindowBtn":
			HideInputPassWordForm();
			break;


		default:
			// Stage buttons are named after their scenes, so a name like "st4" is loaded directly
			// as a scene. Names shorter than two characters would throw in Substring.
			if(_hitName.Substring(0,2) == "st")
			{
				StartCoroutine (SelectSecene (_hitName));
			}
			else if(_hit2D.name == "BtnLeft" || _hit2D.name == "BtnRight")
			{
				SetRoomName();
			}
			else
			{
				return;
			}
			break;
		}
	}
	void ShowTVLight()
	{
		for(int i=0; i<tvLight.Length; i++)
		{
			MyException.Show(tvLight[i]);
		}
	}
	void HideTVLight()
	{
		for(int i=0; i<tvLight.Length; i++)
		{
			MyException.Hide(tvLight[i]);
		}
	}
	void ShowIcon()
	{
		for(int i=0; i<tvIcon.Length; i++)
		{
			MyException.Enable(tvIcon[i].gameObject);
		}
	}
	void HideIcon()
	{
		for(int i=0; i<tvIcon.Length; i++)
		{
			MyException.Disable(tvIcon[i].gameObject);
		}
	}
	/// <summary>
	/// Draws two indexes from 0..3 (the upper bound of Random.Range for ints is exclusive) and
	/// retries recursively until they differ, so both TV icons always show different images.
	/// </summary>
	void SetIcon()
	{
		for(int i=0; i<iconNo.Length; i++)
		{
			iconNo[i] = Random.Range(0, 4);
		}
		if(iconNo[0] == iconNo[1])
		{
			SetIcon();
			return;
		}
		tvIcon[0].SetSprite("tvicon" + iconNo[0].ToString());
		tvIcon[1].SetSprite("tvicon" + iconNo[1].ToString());
	}
	void ShowAskWindow(Transform _hit)
	{
		// "AppIcon" is seven characters, so "AppIcon1" yields 1.
		pushedIconNo = int.Parse(_hit.name.Substring(7));
		askWindow.SetActive(true);
	}
	void HideAskWindow()
	{
		askWindow.SetActive(false);
	}
	/// <summary>
	/// Toggles the TV. Turning it off also closes an open link dialog; turning it on draws a fresh
	/// icon pair each time.
	/// </summary>
	public void TvSwtich()
	{
		if(isOnTv)
		{
			isOnTv = false;
			HideTVLight();
			HideIcon();
			if(askWindow.activeSelf)
			{
				HideAskWindow();
			}
		}
		else
		{
			isOnTv = true;
			ShowTVLight();
			ShowIcon();
			SetIcon();
		}
	}
	public void SetRoomName()
	{
		int stateNo = btnManager.stateNo;
		// Maps the button manager's view index to a room label; 0 and 1 both show the living room,
		// and other values leave the label unchanged.
		if(stateNo == 0 || stateNo == 1)
		{
			roomName.SetSprite("room_living");
		}
		else if(stateNo == 2)
		{
			roomName.SetSprite("room_kitchen");
		}
		else if(stateNo == 3)
		{
			roomName.SetSprite("room_bath");
		}
		else if(stateNo == 4)
		{
			roomName.SetSprite("room_toilet");
		}
		else if(stateNo == 5)
		{
			roomName.SetSprite("room_jishitu");
		}
		else if(stateNo == 6)
		{
			roomName.SetSprite("room_bedroom");
		}
	}
	void GetTouchedFolderNo(Transform _hit)
	{
		// "Folder" is six characters, so "Folder3" yields 3, which indexes hittext and later
		// archiveAnswer.
		int no = int.Parse(_hit.name.Substring(6));

		touchedFolderNo = no;
		SetHintText(hittext[no]);
		ShowInputPassWordForm();
	}
	public void SetHintText(string _text)
	{
		hintText.text = _text;
	}
	void RereaseArchive()
	{
		// Reads the text currently in the form.
		string inputText = inputForm.value;
		// if文の条件を取得
		System.Func<bool> vail = delegate() {
				// True only when touchedFolderNo is a valid answer index and the input matches
				// that answer exactly, case and line breaks included, since the Multiline answers
				// are compared with ==.
				for(int i=0; i<archiveAnswer.Length; i++)
				{
					if(touchedFolderNo == i && inputText == archiveAnswer[touchedFolderNo])
					{
						return true;
					}
				}
				return false;
				};
		print("touchedFolderNo ======= " + touchedFolderNo);
		print("inputText ======= " + inputText);
		print("archiveAnswer ======= " + archiveAnswer[touchedFolderNo]);
		// On success, releases the archive and hides the name plate; on failure, only a "wrong"
		// line is shown and the form stays open.
		if(vail() == true)
		{
			ReleaseArchiveAction(touchedFolderNo);
			serifManager.EnableUpSerif("ロックが解除されました\nホーム画面のアーカイブボタンから\n内容を見ることができます", "takahiro");
			serifManager.HideNamePlate();
		}
		else
		{
			serifManager.EnableUpSerif("違うみたいだ", "takahiro");
		}
	}
	public void ReleaseArchiveAction(int _no)
	{
		// 入力禁止
		inputForm.collider2D.enabled = false;
		// Turns off input on the form so the released answer can't be submitted again; the saved
		// flag lets ShowControlArhiveRock restore this state on later loads.
		archiveRock[_no].renderer.enabled = false;			// 南京錠を見えなくする
		archiveFolder[_no].collider.enabled = false;		// フォルダの当たり判定を消滅させる
		archiveLaterCollider[_no].collider.enabled = true;	// 後で読もう用の接触判定を有効にする
		// フラグマネージャ参照
		flagManager.SetArchiveReleasedFlag(_no);		// アーカイブリリースフラグ立てステージマネージャに格納
	}
	void ShowInputPassWordForm()
	{
		// Fills the field with placeholder text, turns on the defence collider and disables btn[2]
		// while the form is up.
		isShowInputForm = true;
		inputForm.value = "ここに入力";
		MyException.InVailCollider(closeInputWindowBtn);
		if(playerInput.activeSelf != true)
		{
			playerInput.SetActive(true);
		}
		inputForm.collider2D.enabled = true;
		btnManager.defenceCollier.collider.enabled = true;
		MyException.InVailCollider(btnManager.btn[2]);
		// Started by name, so it could be stopped by name. The close button only takes touches
		// after 0.2 s, so the tap that opened the form cannot also close it.
		StartCoroutine("LateVailColliderCloseBtn");	// 待ち時間後有効
	}
	IEnumerator LateVailColliderCloseBtn()
	{
		yield return new WaitForSeconds(0.2f);
		MyException.VailCollider(closeInputWindowBtn);
	}
	/// <summary>
	/// Reverses ShowInputPassWordForm's touch blocking and the btn[2] lock.
	/// </summary>
	void HideInputPassWordForm()
	{
		isShowInputForm = false;
		if(playerInput.activeSelf == true)
		{
			playerInput.SetActive(false);
		}
		btnManager.defenceCollier.collider.enabled = false;
		MyException.VailCollider(btnManager.btn[2]);
	}
	/// <summary>
	/// Shows the black overlay at full alpha, then loads the next scene by build index. The load
	/// only happens if a "Joint" object is active, since GameObject.Find returns active objects
	/// only.
	/// </summary>
	IEnumerator Next_Secene()
	{
		MyException.SetActive(fadeAnime, true);
		fadeAnime.color = new Color(0,0,0, 1);
		if (!screenchenge)
		{
			AudioController.Play("StageClear");
			screenchenge = true;
			if(GameObject.Find("Joint").activeSelf)
			{
				GameObject.Find("Joint").SetActive(false);
				AM.SceanMove();
				Application.LoadLevel(Application.loadedLevel + 1);
			}
		}
		yield break;
	}
	
	IEnumerator Retry_Secene()
	{
		MyException.SetActive(fadeAnime, true);
		fadeAnime.color = new Color(0,0,0, 1);
		if (!screenchenge)
		{
			AudioController.Play("StageClear");
			// Unlike Next_Secene, this checks for null, so the reload happens whether or not Joint
			// exists.
			if(GameObject.Find("Joint") != null)
			{
				// 地味にいる
				if(GameObject.Find("Joint").activeSelf)
				{
					GameObject.Find("Joint").SetActive(false);
					AM.SceanMove();
				}
			}
			screenchenge = true;
			Application.LoadLevel(Application.loadedLevel);
		}
		yield break;
	}

	public void SeceneChange(string SeceneName)
	{
		StartCoroutine(SelectSecene(SeceneName));
	}

	/// <summary>
	/// Fades to black and then loads the named scene; repeat calls are dropped by screenchenge.
	/// </summary>
	IEnumerator SelectSecene (string SeceneName)
	{
/////////////// ====================
//		フェードアウト
		
		if (!screenchenge)
		{
			AudioController.Play("moveBtn");
			screenchenge = true;
			
			// The blocker stops touches during the fade.
			if(fadeCollider)
			{
				fadeCollider.collider.enabled = true;
			}
			// If the banner's "Rectangle" object is active, it and Joint are deactivated and the
			// big banner hidden before fading. The 0.5 s argument means about 1 s, given
			// GoAlpha255's half-speed clock.
			if(GameObject.Find("Rectangle"))
			{
				GameObject.Find("Rectangle").SetActive(false);
				GameObject.Find("Joint").SetActive(false);
				AM.BigBannerHide();
			
				StartCoroutine(GoAlpha255(fadeAnime, 0.5f, delegate(){
					Application.LoadLevel(SeceneName);
				}));
			}
			else if(fadeAnime != null)
			{
				fadeAnime.gameObject.SetActive(true);
				StartCoroutine(GoAlpha255(fadeAnime, 0.5f, delegate(){
					Application.LoadLevel(SeceneName);
				}));
			}
			else
			{
				// Without a fade sprite, waits one frame and loads at once.
				yield return 0;
				Application.LoadLevel(SeceneName);
			}
		}
	}
	/// <summary>
	/// Slides the item box 90 units per tap. "L" moves it right until x reaches 230, "R" moves it
	/// left until x reaches -400. These are exact comparisons, so the box must start on a point of
	/// that grid: from -400, seven left taps reach 230, giving eight stops.
	/// </summary>
	void ItemMove(string Vectol)
	{
		if (!itemBoxMove) return;
		itemBoxPos = itemBox.transform.localPosition;
		itemBoxMove = false;

		if (Vectol == "L" )
		{
			if ( itemBoxPos.x == 230 )
			{
				itemBoxMove = true;
			}
			else
			{
				Go.to(itemBox.transform, 0.2f, new GoTweenConfig().localPosition(new Vector3(itemBoxPos.x + 90, itemBoxPos.y, itemBoxPos.z) , false).onComplete(ani => {itemBoxMove = true; } ) );
			}
		}
		else
		{
			if ( itemBoxPos.x == -400f )
			{
				itemBoxMove = true;
			}
			else
			{
				Go.to(itemBox.transform, 0.2f, new GoTweenConfig().localPosition(new Vector3(itemBoxPos.x - 90, itemBoxPos.y, itemBoxPos.z) , false).onComplete(ani => {itemBoxMove = true; } ) );
			}
		}
	}
	/// <summary>
	/// Showing the hint hides the ad icon, and closing the hint shows it again.
	/// </summary>
	void HintView(bool show)
	{
		AudioController.Play("moveBtn");

		if(show)
		{
			AM.IconHide();
			hintObj.SetVisibilityOn();
		}else{
			AM.IconShow();
			hintObj.SetVisibilityOff();
		}

	}
	
	
	
	public IEnumerator Line()
	{
		AudioController.Play("moveBtn");

		// The short wait lets the button sound start before the app leaves for the browser.
		yield return new WaitForSeconds(0.3f);
		// Appends the share link saved under "lineurl" (empty if unset), then URL-escapes the
		// whole message into a LINE share link.
		string MSG = "『脱出ゲーム 脱出ゲーム 病んでれの哭く頃に』アプリ！！→"+ PlayerPrefs.GetString("lineurl", string.Empty);
		string URL = "http://line.me/R/msg/text/?" + WWW.EscapeURL(MSG);
		Application.OpenURL(URL);
	}
	
	/// <summary>
	/// Posts a fixed "com" value and the saved score to a server and uses the reply text as the
	/// tweet body. On a request error it stops without opening anything.
	/// </summary>
	public IEnumerator Tweet()
	{
		AudioController.Play("moveBtn");
	
		string getMessageUrl 	= 	"http://studio.example/yandere/twitter/str_a.php";
		WWWForm form 			= 	new WWWForm();
		form.AddField("com", 1);
		form.AddField("point", PlayerPrefs.GetInt("MyScore"));
		WWW www  				= 	new WWW(getMessageUrl, form);
		yield return www;
		if(!string.IsNullOrEmpty(www.error)) yield break;
		string format 			=  	"https://twitter.com/intent/tweet?&text={0}";
		string url 				=  	string.Format(format,WWW.EscapeURL(www.text));
		Application.OpenURL(url);	
	}
	public void ReviewPopUp()
	{
		// The popup is moved on-screen only while "ReviewFin" is unset; Review sets it.
		if(PlayerPrefs.GetString("ReviewFin", string.Empty) == string.Empty)
		{
			reviewPopUpObj.transform.localPosition = new Vector3(320, 480, reviewPos.z);

		}
	}
	public void SetReport()
	{
		// Starts the coroutine by name, so it can be stopped with StopCoroutine("Report").
		StartCoroutine("Report");
	}

	public IEnumerator Report()
	{
		AudioController.Play("moveBtn");
		yield return new WaitForSeconds(0.3f);
		string email = "support@studio.example"; 
		string subject = "脱出ゲーム 病んでれの哭く頃に：不具合報告";
		// EscapeURL turns spaces into "+", which mail clients show literally in a mailto subject,
		// so they are rewritten as %20 before a fixed suffix is appended.
		subject = WWW.EscapeURL(subject).Replace("+","%20"); 
		subject += "ver102";
		Application.OpenURL ("mailto:" + email + "?subject=" + subject);
	}
	
	public void SetReview()
	{
		StartCoroutine("Review");
	}
	public IEnumerator Review()
	{
		AudioController.Play("moveBtn");
		yield return new WaitForSeconds(0.3f);

		// Saved before the store page opens, so the popup won't come back even if the user leaves
		// without reviewing.
		PlayerPrefs.SetString("ReviewFin", "Fin");
		Application.OpenURL(PlayerPrefs.GetString("reviewurl"));
	}
	public void ReviewClose()
	{
		AudioController.Play("moveBtn");
		reviewPopUpObj.SetActive(false);
		// Goes straight to the title with no fade and without setting screenchenge.
		Application.LoadLevel(Scenes.TITLE);

	}

	/// <summary>
	/// Raises alpha from 0 to about 1. Time advances at half of deltaTime, so sec 0.5 takes about 1
	/// s in real time. The callback runs after the last step, one frame before the coroutine ends.
	/// </summary>
	public IEnumerator GoAlpha255(UISprite sprite , float sec , System.Action cb)
	{
		float aTime = 0;
		while(aTime < sec)
		{
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color(sprite.color.r , sprite.color.g , sprite.color.b , ( aTime / sec ));
			yield return 0;
		}
		if(cb != null) cb();
		yield return 0;
	}
	
	/// <summary>
	/// The mirror of GoAlpha255: alpha goes from 1 to about 0 over roughly 2 × sec.
	/// </summary>
	public IEnumerator GoAlpha0(UISprite sprite , float sec , System.Action cb)
	{
		float aTime = 0;
		while(aTime < sec)
		{
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color(sprite.color.r , sprite.color.g , sprite.color.b , ( 1 - aTime / sec ));
			yield return 0;
		}
		if(cb != null) cb();
		yield return 0;
	}

	/// <summary>
	/// Same half-speed ramp to opaque as GoAlpha255, for tk2d sprites.
	/// </summary>
	public IEnumerator GoAlpha_tk2d_255(tk2dSprite sprite , float sec , System.Action cb)
	{
		
		float aTime = 0;
		
		while(aTime < sec)
		{
			aTime += Time.deltaTime / 2f;
			
			sprite.color = new Color(sprite.color.r , sprite.color.g , sprite.color.b , ( aTime / sec ));
			yield return 0;
		}
		
		if(cb != null) cb();
		
		yield return 0;
	}
	
	/// <summary>
	/// Same half-speed ramp to transparent as GoAlpha0, for tk2d sprites.
	/// </summary>
	public IEnumerator GoAlpha_tk2d_0(tk2dSprite sprite , float sec , System.Action cb)
	{
		float aTime = 0;
		while(aTime < sec)
		{
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color(sprite.color.r , sprite.color.g , sprite.color.b , ( 1 - aTime / sec ));
			
			yield return 0;
		}
		if(cb != null) cb();
		yield return 0;
	}


	//===============================================================

	public IEnumerator ReGoAlpha0(tk2dSprite sprite, float sec, float StartAlpha, float TargetAlpha, System.Action cb)
	{	
		float aTime 		= 0;											// 現在時間
		float alphaNumber 	= 0;


		// T時間に対するAの残り表示時間
		while(aTime < sec)
		{
			aTime 			+= Time.deltaTime / 2f;						// = 等速度移動距離/T秒移動距離 
			// Alpha goes from 1 + TargetAlpha/255 down to TargetAlpha/255. With TargetAlpha 0 this
			// is a plain fade-out; with 127.5 it ends at 0.5.
			alphaNumber 	= 1 - aTime / sec + TargetAlpha / 255;				// 変数AlphaNumberは、残りの表示割合 + 0/255
			sprite.color 	= new Color(sprite.color.r, sprite.color.g, sprite.color.b , alphaNumber);
			
			yield return 0;
		}
		if(cb != null) cb();
		yield return 0;
	}
	
	/// <summary>
	/// Raises alpha up to the fraction TargetAlpha/255 of the full ramp. The loop test is
	/// equivalent to aTime &lt; (TargetAlpha/255) × sec.
	/// </summary>
	public IEnumerator ReGoAlpha255(tk2dSprite sprite , float sec , float StartAlpha, float TargetAlpha, System.Action cb)
	{
		float aTime 					= 0;									// 現在時間
		float ConvertStartAlphaToTime				= StartAlpha / 255;						// StartアルファをT時間から算出して、最初に足す(AlphaNumberに)
		float ConvertTargetAlphaToTime 				= (1 - TargetAlpha/255) * sec;			// 現在時間 + (1 - AlphaNumber/255)を行うことによって算出
		
		while(aTime + ConvertTargetAlphaToTime < sec)
		{
			aTime 			+= Time.deltaTime / 2f;						// 更新フレーム時間 + 現在フレーム時間の値をaTimeに格納します
			
			// Example with sec 1, StartAlpha 0 and TargetAlpha 127.5: the loop stops once aTime
			// reaches 0.5, so alpha ends near 0.5 after about 1 s.
			sprite.color = new Color(sprite.color.r , sprite.color.g , sprite.color.b , ( aTime + ConvertStartAlphaToTime ) / sec);
			
			yield return 0;
		}
		if(cb != null) cb();
		
		yield return 0;
	}
}
