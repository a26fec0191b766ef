/*
 * Runs stage five's puzzle logic. TouchAction and TouchAction2D receive tapped transforms and pick
 * a handler by object name. The handlers cover a two-wheel keypad, a shower that fills the bath
 * and reveals marks on the mirror, photo and towel items, and the character's dialogue. Start
 * finds the manager components by object name, so the handlers rely on Start having run first.
 * Handing over the dirty photo or the cleaned photo starts one of two dialogue chains, and both
 * end by setting clearFlag so that closing the words window runs StageClear. Boolean fields keep
 * the one-shot effects from repeating.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class GameManager_St5 : MonoBehaviour {

  //=============================================
  //各マネージャー
  //=============================================
  FlagManager flagManager;
  BtnManager btnManager;
  SerifManager serifManager;
  ItemManager itemManager;
  UIManager uiManager;
  StageManager stageManager;
  
  UIInput playerInput;

	//=============================================
	//キャラクター
	//=============================================
	public Kaede kaede;

	//=============================================
	//ドア影
	//=============================================
	public tk2dSprite[] doorShadow;

  //=============================================
  //テンキー
  //=============================================
  public GameObject tenkey;
  public GameObject[] tenkeyBtn;
  public tk2dSprite[] tenkeyNumber;
  public tk2dSprite tenkeyOKBtn;
  /// <summary>
  /// tapCount holds the digit currently shown on each keypad wheel, from 0 to 9. AnswerChecker
  /// compares it, in order, against answer.
  /// </summary>
  int[] tapCount = new int[2];
  int[] answer = new int[]{ 6, 3 };

  //=============================================
  //棚
  //=============================================
  public GameObject kitchinShelf;

  //=============================================
  //シャワー
  //=============================================
  public GameObject shower;

  //=============================================
  //水流れる
  //=============================================
  public tk2dSprite showerFlowWater;
  public tk2dSpriteAnimator showerFlowAnime;

  //=============================================
  //水溜まる
  //=============================================
  public tk2dSprite bathWater;

  //=============================================
  //煙
  //=============================================
  public tk2dSprite[] smoke;

	//=============================================
	//鏡のマーク
	//=============================================
	public tk2dSprite[] onMirrorMark;

  //=============================================
  //ドア光のフラッシュ演出
  //=============================================
  bool isFlashed;

  //=============================================
  //シャワーフラグ
  //=============================================
  bool isFlowingWater;
  /// <summary>
  /// isPool and isShowHint make the bath fill and the mirror-mark fade happen only once. isClean is
  /// set once the towel has been used on the photo, and it unlocks the good-clear branch in
  /// SetCharactorsSerif.
  /// </summary>
  bool isPool;
  bool isShowHint;
  bool isClean;

	//=============================================
	//アイテムゲット
	//=============================================
	bool isGetPicture;

  //=============================================
  //セリフのランダム
  //=============================================
  int preRandomNo;

  //=============================================
  //回想セリフ
  //=============================================
  bool isSetRecollectionText;

  //=============================================
  //クリア演出
  //=============================================
  bool clearFlag;
  /// <summary>
  /// Each counter selects the next line of its clear dialogue. Its bool tells TouchAction2D to send
  /// advance-button taps to that chain.
  /// </summary>
  bool badClearTalking;
  int badClearSerifCount = 0;
  bool clearTalking;
  int clearSerifCount = 0;

	//=============================================
	//楓会話
	//=============================================
  int kaedeConversationCount;
  bool isKaedeConversation;

  void Start()
  {
    flagManager    = GameObject.Find("FlagManager").GetComponent<FlagManager>();      
    btnManager     = GameObject.Find("BtnManager").GetComponent<BtnManager>();
    serifManager   = GameObject.Find("SerifManager").GetComponent<SerifManager>();
    itemManager    = GameObject.Find("ItemManager").GetComponent<ItemManager>();
    uiManager      = GameObject.Find("UIManager").GetComponent<UIManager>();
    stageManager   = GameObject.Find("StageManager").GetComponent<StageManager>();

    // Invoke calls the method by its name string, so renaming SetRecollectionText would silently
    // break this call.
    if( !isSetRecollectionText )
      Invoke( "SetRecollectionText", 0.1f );
  }
  
  //=============================================
  //アーカイブ発掘
  //=============================================
  public void ReleaseArchive()
  {
    // On a matching input string, the input form's collider is turned off so the form cannot be
    // submitted again. Archive 3 is then flagged and released.
    if( uiManager.PlayerInputText == "7月4日" )
    {
      print( "Success Test ===== " );
      uiManager.inputForm.collider2D.enabled = false;
      flagManager.SetArchiveReleasedFlag( 3 );
      uiManager.ReleaseArchiveAction( 3 );
    }
  }

  //=============================================
  //ステージクリア関数
  //=============================================
  public IEnumerator StageClear()
  {
    // StageClear makes sure the fade object is active, hides the words panel and every active
    // button, and then hands off to uiManager.EnableClearBtn.
    if( !uiManager.fadeAnime.gameObject.activeSelf ) uiManager.fadeAnime.gameObject.SetActive( true );
    if( btnManager.words.activeSelf )
      btnManager.words.SetActive( false );
    for( int i=0; i < btnManager.btn.Length; i++ )
    {
      if( btnManager.btn[i].activeSelf )
        btnManager.btn[i].SetActive( false );
    }
    StartCoroutine( uiManager.EnableClearBtn() );
    yield return null;
  }

  //=============================================
  //エフェクト処理
  //=============================================
  IEnumerator FadeEffect()
  {
    // Input is blocked while the overlay fades in over 0.3 s. The fade-out starts 1.2 s after the
    // fade-in begins, because the fade-in is not awaited. Input is allowed again only in the 0.6 s
    // fade-out's completion callback.
    btnManager.EnableDefence();
    if( !uiManager.fadeAnime.gameObject.activeSelf )
      uiManager.fadeAnime.gameObject.SetActive( true );

    StartCoroutine( MyEffect.GoAlpha255( uiManager.fadeAnime, 0.3f, () => {} ) );
    yield return new WaitForSeconds( 1.2f );
    StartCoroutine( MyEffect.GoAlpha0( uiManager.fadeAnime, 0.6f, () => { btnManager.DisableDefece(); } ) );
  }

  /// <summary>
  /// 接触処理
  /// </summary>
  public void TouchAction( Transform _hit )
  {
    // Families of objects are matched with Contains, single objects with exact equality. A name
    // containing "Character_" is claimed first, whatever else it contains.
    string hn = _hit.name;
    if( hn.Contains( "Character_" ) )
    {
      SetCharactorsSerif( _hit );
    }
    else if( hn.Contains( "TenkeyBtn" ) )
    {
      OperateTenkey( _hit );
    }
    else if( hn == "TenkeyOk" )
    {
      AnswerChecker();
    }
    else if( hn == "GetPicture" )
    {
      GetPicture( _hit );
    }
    else if( hn == "ShowerSwitch" )
    {
      ShowerSwitch( _hit );
    }
    else if( hn == "Item2" )
    {
      GetTowel();
    }
    else if( hn == "ItemPicture5" )
    {
      SmutPictureAction();
    }
    else if( hn == "ItemPicture5_2" )
    {
      CleanPictureSerif();
    }
    else if( hn == "ItemTowel" )
    {
      TowelSerif();
    }
    else if( hn == "MirrorSerif" )
    {
      MirrorSerif();
    }
  }

  /// <summary>
  /// 2D接触処理
  /// </summary>
  public void TouchAction2D( Transform _2Dhit )
  {
    // When more than one conversation flag is true, the order of these checks decides which chain
    // receives an advance tap.
    if( _2Dhit.name == "WordsAdbance" && isKaedeConversation )
    {
      KaedeConversation();
    }
    else if( _2Dhit.name == "WordsAdbance" && clearTalking )
    {
      ClearSerif();
    }
    else if( _2Dhit.name == "WordsAdbance" && badClearTalking )
    {
      BadClearSerif();
    }
    else if( _2Dhit.name == "WordsClose" && clearFlag )
    {
      // StageClear is started by name, so the string must match the method name.
      StartCoroutine( "StageClear" );
    }
    else if( _2Dhit.name == "BtnRight" || _2Dhit.name == "BtnLeft" )
    {
      WhereToFlasn();
    }
  }

  /// <summary>
  /// ドア光フラッシュ演出
  /// </summary>
  void WhereToFlasn()
  {
    // The door flash plays at most once, and only when a left or right press leaves
    // btnManager.stateNo at 2.
    if( isFlashed ) return;

    if( btnManager.stateNo == 2 )
    {
      uiManager.FlashInformationLight( uiManager.informationLight );
      isFlashed = true;
    }
  }

  /// <summary>
  /// シャワースイッチ
  /// </summary>
  void ShowerSwitch( Transform _hit )
  {
    // Turning the water on also disables the shower's own collider, which FalseOnWater's fade
    // callback re-enables. Both branches pass the switch and 4 to MyAction.OneTimeColliderOff.
    if( !isFlowingWater )
    {
      TrueOnWater();
      isFlowingWater = true;
      shower.collider.enabled = false;
      ShowHint();
      StartCoroutine( MyAction.OneTimeColliderOff( _hit, 4 ) );
    }
    else
    {
      FalseOnWater();
      isFlowingWater = false;
      StartCoroutine( MyAction.OneTimeColliderOff( _hit, 4 ) );
    }
  }
  void TrueOnWater()
  {
    AudioController.Play( "shower_se" );
    showerFlowAnime.Play( "ShowerFlowAnime" );
    StartCoroutine( MyEffect.GoAlpha_tk2d_255( showerFlowWater, 0.3f, () => {} ) );
    // Started by name so that ShowSmokeEffect and HideSmokeEffect can chain into each other.
    StartCoroutine( "ShowSmokeEffect" );
    PoolWater();
  }
  void FalseOnWater()
  {
    // Sound, animation and the shower collider are restored only after the 0.6 s fade has
    // finished.
    StartCoroutine( MyEffect.GoAlpha_tk2d_0( showerFlowWater, 0.6f, () => { AudioController.Stop( "shower_se" ); showerFlowAnime.Stop(); shower.collider.enabled = true;  } ) );
  }

  void PoolWater()
  {
    // The bath fills only on the first shower run. FalseOnWater never fades bathWater, so the
    // water stays visible afterwards.
    if( isPool ) return;

    StartCoroutine( MyEffect.GoAlpha_tk2d_255( bathWater, 1.0f, () => {} ) );

    isPool = true;
  }

  /// <summary>
  /// 煙出て
  /// </summary>
  IEnumerator ShowSmokeEffect()
  {
    // One smoke cycle lasts n×0.1 s to show, then 0.5 s + n×0.5 s + 0.6 s to hide. With three
    // puffs that is 0.3 + 0.5 + 1.5 + 0.6 = 2.9 s. The cycle repeats until HideSmokeEffect sees
    // isFlowingWater false.
    for( int i = 0; i < smoke.Length; i++ )
    {
      StartCoroutine( MyEffect.GoAlpha_tk2d_255( smoke[i], 0.3f, () => {} ) );
      yield return new WaitForSeconds( 0.1f );
    }
    StartCoroutine( "HideSmokeEffect" );
  }

  /// <summary>
  /// 煙消えて
  /// </summary>
  IEnumerator HideSmokeEffect()
  {
    yield return new WaitForSeconds( 0.5f );
    for( int i = 0; i < smoke.Length; i++ )
    {
      StartCoroutine( MyEffect.GoAlpha_tk2d_0( smoke[i], 0.8f, () => {} ) );
      yield return new WaitForSeconds( 0.5f );
    }
    yield return new WaitForSeconds( 0.6f );
    // The smoke loop ends here once the water has been switched off.
    if( !isFlowingWater ) yield break;

    StartCoroutine( "ShowSmokeEffect" );
  }

  /// <summary>
  /// ヒント
  /// </summary>
  void ShowHint()
  {
    // The mirror marks fade in only on the first shower run.
    if( isShowHint ) return;

    for( int a = 0; a < onMirrorMark.Length; a++ )
    {
      StartCoroutine( MyEffect.GoAlpha_tk2d_255( onMirrorMark[a], 1.0f, () => {} ) );
    }

    isShowHint = true;
  }

  /// <summary>
  /// テンキー操作
  /// </summary>
  void OperateTenkey( Transform _hit )
  {
    // "TenkeyBtn" has nine characters, so Substring(9) yields the wheel index; for example,
    // "TenkeyBtn1" gives 1. The index must be 0 or 1 to fit tapCount. Each tap advances the digit,
    // wrapping 9 to 0, and shows the sprite "t_" plus that digit.
    int no = int.Parse( _hit.name.Substring( 9 ) );
    tapCount[no]++;
    if( tapCount[no] == 10 ) tapCount[no] = 0;
    tenkeyNumber[no].SetSprite( "t_" + tapCount[no].ToString() );
  }

  /// <summary>
  /// 正否判定
  /// </summary>
  void AnswerChecker()
  {
    // SequenceEqual compares element by element in order, so wheel 0 must show 6 and wheel 1 must
    // show 3. A wrong answer does nothing.
    if( answer.SequenceEqual( tapCount ) ) Match();
  }

  void Match()
  {
    // Once the code is solved, the keypad and all of its buttons stop taking taps, and the kitchen
    // shelf becomes tappable.
    tenkey.collider.enabled = false;
    kitchinShelf.collider.enabled = true;
    serifManager.OpenTenkeySerif();
    DisableTenkeyBtnCollider();
  }

  /// <summary>
  /// テンキーコライダー無効化
  /// </summary>
  void DisableTenkeyBtnCollider()
  {
    for( int i = 0; i < tenkeyBtn.Length; i++ )
    {
      tenkeyBtn[i].collider.enabled = false;
    }
    tenkeyOKBtn.collider.enabled = false;
  }

  void GetTowel()
  {
    btnManager.GimmicItemAction( "towel_up" );
  }

  /// <summary>
  /// エロ写真使う
  /// </summary>
  void SmutPictureAction()
  {
    // If the towel passes UseItemCheck, both photo views are retired, item 3 is granted, and the
    // cleaned photo replaces the dirty one. Setting isClean opens the good ending. Otherwise only
    // a remark is shown.
    if( itemManager.UseItemCheck( "towel_up", false ) )
    {
      AudioController.Play( "towel_se" );
      itemManager.UseItemViewDisable( "towel_up" );
      itemManager.UseItemViewDisable( "photo_st5" );
      itemManager.ItemGet( 3 );
      btnManager.GimmicItemAction( "photo_st5_2" );
      isClean = true;
    }
    else
    {
      SmutPictureSerif();
    }
  }

  /// <summary>
  /// 写真ゲット
  /// </summary>
  void GetPicture( Transform _hit )
  {
    // The picture object is hidden so it cannot be collected twice. isGetPicture then enables the
    // dirty-photo branch when the character is tapped.
    MyException.SetActive( _hit, false );
    itemManager.ItemGet( 1 );
    btnManager.GimmicItemAction( "photo_st5" );
    isGetPicture = true;
  }

  /// <summary>
  /// 楓クリック
  /// </summary>
  void SetCharactorsSerif( Transform _hit )
  {
    // Taps are ignored while the "会話" flag is set or a text window is open. Only the dirty-photo
    // branch disables the character's collider; the cleaned-photo branch also records love item 4
    // and the joint picture.
    if( flagManager.Flag["会話"] || serifManager.isActiveTextWindow ) return;

    if( isGetPicture && itemManager.UseItemCheck( "photo_st5", false ) )
    {
      itemManager.UseItemViewDisable( "photo_st5" );
      kaede.SetFace( "smile_0" );
      BadClearSerif();
      _hit.collider.enabled = false;
    }
    else if( isClean && itemManager.UseItemCheck( "photo_st5_2", false ) )
    {
      itemManager.UseItemViewDisable( "photo_st5_2" );
      flagManager.SetLoveItemHandedFlag( 4 );
      kaede.SetFace( "smile_0" );
      ClearSerif();
      uiManager.SetJointPicture( "photo_st5_2" );
    }
    else
    {
      RandomSerif();
    }
  }

  /// <summary>
  /// セリフランダム表示
  /// </summary>
  void RandomSerif()
  {
    // The int overload of Random.Range excludes the maximum, so this yields 0 to 5. A repeat of
    // the previous number rerolls recursively. Because preRandomNo starts at 0, the first call can
    // never pick 0.
    int randNo = Random.Range( 0, 6 );
        
    if( preRandomNo == randNo )
    {
      RandomSerif();
      return;
    }

    preRandomNo = randNo;
    RandomNoByFace( randNo );
    serifManager.EnableUpSerif( serifManager.Serif["楓ランダム_" + randNo.ToString()], "kaede" );
  }

  void SetRecollectionText()
  {
    isSetRecollectionText = true;
    uiManager.SetRecollectionText
    (
      serifManager.Serif["回想"]
    );
  }

  /// <summary>
  /// Only numbers 0 to 2 change the face; 3 to 5 keep whatever face is already shown.
  /// </summary>
  void RandomNoByFace( int _no )
  {
    if( _no == 0 )
    {
      kaede.SetFace( "smile_0" );
    }
    else if( _no == 1 )
    {
      kaede.SetFace( "kyouki_1" );
    }
    else if( _no == 2 )
    {
      kaede.SetFace( "kyouki_ase" );
    }

  }

  /// <summary>
  /// クリア用セリフ
  /// </summary>
  void BadClearSerif()
  {
    serifManager.EnableUpSerif( serifManager.Serif["クリアSerif" + badClearSerifCount.ToString()], "kaede" );

    if( badClearSerifCount == 0 )
    {
      badClearTalking = true;
      serifManager.EnableSerif( "solo", string.Empty );
      serifManager.SetNamePlate( "kaede" );
      serifManager.EnabledAdbanceBtn();
    }
    else if( badClearSerifCount == 1 )
    {
      serifManager.DisabledAdbanceBtn();
      clearFlag = true;
    }
    badClearSerifCount++;
  }

  /// <summary>
  /// クリア用セリフ
  /// </summary>
  void ClearSerif()
  {
    // This follows the same two-step pattern as BadClearSerif, but with the love-up line keys
    // ("好感度Upセリフ0", then "1").
    serifManager.EnableUpSerif( serifManager.Serif["好感度Upセリフ" + clearSerifCount.ToString()], "kaede" );

    if( clearSerifCount == 0 )
    {
      clearTalking = true;
      serifManager.EnableSerif( "solo", string.Empty );
      serifManager.SetNamePlate( "kaede" );
      serifManager.EnabledAdbanceBtn();
    }
    else if( clearSerifCount == 1 )
    {
      serifManager.DisabledAdbanceBtn();
      clearFlag = true;
    }
    clearSerifCount++;
  }

  /// <summary>
  /// 楓会話
  /// </summary>
  void KaedeConversation()
  {
    // Step 0 opens the window. Step 1 changes the face and hides the name plate. Step 2 ends the
    // talk and sets the end flag, returning before the increment so the counter stays at 2.
    serifManager.SetText( serifManager.Serif["楓会話0_" + kaedeConversationCount.ToString()] );

    if( kaedeConversationCount == 0 )
    {
      serifManager.EnableSerif( "solo", string.Empty );
      serifManager.EnabledAdbanceBtn();
      isKaedeConversation = true;
    }
    else if( kaedeConversationCount == 1 )
    {
      kaede.SetFace( "smile_0" );
      serifManager.HideNamePlate();
    }
    else if( kaedeConversationCount == 2 )
    {
      serifManager.SetNamePlate( "takahiro" );
      serifManager.DisabledAdbanceBtn();
      isKaedeConversation = false;
      flagManager.Flag["楓会話終了"] = true;
      return;
    }

    kaedeConversationCount++;
  }

  /// <summary>
  /// Each of these helpers shows one fixed line from serifManager.Serif under the "takahiro" name
  /// plate. The key must exist in that table. ItemPictureSerif and SmutPictureSerif look up the
  /// same key.
  /// </summary>
  void ItemPictureSerif()
  {
    serifManager.EnableUpSerif
    (
      serifManager.Serif["写真4_0"],
      "takahiro"
    );
  }

  void HowToSerif()
  {
    serifManager.EnableUpSerif
    (
      serifManager.Serif["どうしたら"],
      "takahiro"
    );
  }

  void UpLovePointSerif()
  {
    serifManager.EnableUpSerif
    (
      serifManager.Serif["好感度Upセリフ"],
      "takahiro"
    );
  }

  void OutletPatternSerof()
  {
    serifManager.EnableUpSerif
    (
      serifManager.Serif["変な模様が"],
      "takahiro"
    );
  }

  void MemorialBubbleSerif()
  {
    serifManager.EnableUpSerif
    (
      serifManager.Serif["シャボン玉"],
      "takahiro"
    );
  }

  void WasherSerif()
  {
    serifManager.EnableUpSerif
    (
      serifManager.Serif["洗剤だ"],
      "takahiro"
    );
  }

  void HangerSerif()
  {
    serifManager.EnableUpSerif
    (
      serifManager.Serif["歪んだハンガー"],
      "takahiro"
    );
  }

  void ItemPenSerif()
  {
    serifManager.EnableUpSerif
    (
      serifManager.Serif["ペンだ"],
      "takahiro"
    );
  }

  void TowelSerif()
  {
    serifManager.EnableUpSerif
    (
      serifManager.Serif["タオルだ"],
      "takahiro"
    );
  }

  void SmutPictureSerif()
  {
    serifManager.EnableUpSerif
    (
      serifManager.Serif["写真4_0"],
      "takahiro"
    );
  }

  void CleanPictureSerif()
  {
    serifManager.EnableUpSerif
    (
      serifManager.Serif["写真4_1"],
      "takahiro"
    );
  }

  void MirrorSerif()
  {
    // This helper uses literal text instead of a Serif lookup. Once the shower has revealed the
    // hint, the mirror line changes.
    if( isShowHint )
    {
      serifManager.EnableUpSerif
      (
        "何か浮かび上がってきた",
        "takahiro"
      );
    }
    else
    {
      serifManager.EnableUpSerif
      (
        "鏡だ\n後ろの壁が写っているみたい",
        "takahiro"
      );
    }
  }

}
