/*
 * Runs one game stage. Taps on 3D objects are routed by object name to item pickups, two
 * combination keypads, and the chain and door gimmicks. Taps on the 2D dialogue buttons advance
 * whichever numbered dialogue sequence currently has its in-progress flag set. Each sequence reads
 * a counter, shows the serifManager line keyed by a prefix plus that counter, and switches name
 * plates or faces at fixed steps. On its last step it sets a done flag, which makes later calls
 * return at once. The diary, flashback, resolve, persuade and letter sequences hand off to each
 * other and lead through chain removal and a final dialogue to loading the TrueEnd scene, while
 * the escape button loads BadEnd instead. Every handler uses the managers cached in Start.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class GameManager_St10 : MonoBehaviour
{
	#region instance
	/// <summary>
	/// Filled once in Start from singletons or from objects found by name; the handlers below
	/// assume Start has already run.
	/// </summary>
	private FlagManager flagManager;
	private BtnManager btnManager;
	private SerifManager serifManager;
	private ItemManager itemManager;
	private UIManager uiManager;
	private StageManager stageManager;
	
	private UIInput playerInput;
	private PlayerAction playerAction;
	
	private FlagManager flag;
	#endregion
	#region GameObject
	/// <summary>
	/// The character whose face sprite the dialogue sequences switch with SetFace at fixed steps.
	/// </summary>
	public Kaede kaede;
	// ドア影
	public tk2dSprite[] doorShadow;
	// 数字テンキー
	public GameObject numberTenkey;
	// アルファベットテンキー
	public GameObject alphabetTenkey;
	// 数字テンキーの数字ボタンのCollider
	public GameObject[] numberTenkeyBtn;
	// アルファベットテンキーのアルファベットボタンのCollider
	public GameObject[] alphabetTenkeyBtn;
	// アルファベットテンキーのアルファベットスプライト
	public tk2dSprite[] tenkeyAlphabet;
	// 数字テンキーの数字スプライト
	public tk2dSprite[] tenkeyNumber;
	// １人棚
	public GameObject oneRoomShelf;
	// リビング棚
	public GameObject livingShelf;
	// 花の本
	public tk2dSprite flowerBook;
	// 水道管の錆び
	public GameObject waterOutlet;
	// メモの観察
	public GameObject memoOutlet;
	// チェーンのリビングドア
	public GameObject upKaede;
	// チェーンのリビング隣の部屋
	public GameObject bgKaede;
	// チェーンのリビングドア
	public tk2dSprite upChain;
	// チェーンのリビング隣の部屋
	public tk2dSprite bgChain;
	// 家出ボタン
	public GameObject escapeBtn;
	// 日記ルートのBadEnd時に出すGameObject用配列
	public GameObject[] badEndItems;
	// 日記ルートのBadEnd時に消すGameObject用配列
	public GameObject[] trueEndItems;
	// 日記を見つけた後の俺の部屋の背景
	public GameObject bgDiary;
	// 手紙
	public GameObject letter;
	// 回想シーン用スプライト
	public tk2dSprite[] flashBacks;
	// ローディング用Fade
	public tk2dSprite effectFade;
	// TrueEnd時に出すGameObject用
	public GameObject kanade;
	// 花の本の情報光
	public tk2dSprite informationLight1;
	// 回想ボタン
	public tk2dSprite recollectionBtn;
	#endregion
	#region flag
	/// <summary>
	/// One-shot guards so that each hint light flashes at most once per stage load.
	/// </summary>
	private bool isHintFlashed;
	private bool isHintFlashed2;
	
	// 時計取得フラグ
	private bool isGetCloclk;
	// 写真取得フラグ
	private bool isGetPicture;
	// 工具取得フラグ
	private bool isGetCutter;
	// 殺虫剤取得フラグ
	private bool isGetSpray;
	// 花の本開けたフラグ
	private bool isOpenFlowerBook;
	// 花の本を開けたときに出すパターン
	private bool isOpenBook;
	#endregion
	#region GameObject
	// 殺虫剤
	public tk2dSprite sprayMist;
	// 日記用カウント
	private int readCount;
	// 日記時のフラグ
	private bool isReading;
	// 日記を読んだかどうかのフラグ
	private bool isReaded;
	// 回想シーンを見たかどうかのフラグ
	private bool isFlashed;
	// 決意セリフ用カウント
	private int resolveCount;
	// 決意セリフの呼んでいるかのフラグ
	private bool resolving;
	// 決意したかどうかのフラグ
	private bool isResolved;
	// 説得セリフ用カウント
	private int persuadeCount;
	// 説得セリフの呼んでいるかのフラグ
	private bool isPersuading;
	// 楓を説得してるかどうかのフラグ
	private bool isPersuaded;
	// 手紙用カウント
	private int letterCount;
	// 手紙時のフラグ
	private bool isReadingletter;
	// 手紙を読んだかどうかのフラグ
	private bool isReadedletter;
	// ドア影配列
	public tk2dSprite[] bgDoorShadow;
	// ドア
	public tk2dSprite door;
	// TrueEnd移行時に出すCollider
	public GameObject GoToTrueEnd;
	#endregion
	#region TrueEnd用変数
	// 最後の会話カウント
	private int lastSerifCount;
	// 最後の会話をしているかどうかのフラグ
	private bool isTalking;
	#endregion
	#region Clear周り
	private bool isClear;
	#endregion
	#region 楓会話(ランダム)
	// 楓ランダム会話のカウント
	private int startConversationCount;
	// 楓ランダム会話のフラグ
	private bool isStartConversation;
	// 楓ランダム会話の終了フラグ
	private bool isEndStartSerif;
	private int preRandomNo;
	#endregion
	#region 自キャラ回想,クリアセリフ
	/// <summary>
	/// Set by SetRecollectionText, so Start schedules that call only while it is still false.
	/// </summary>
	private bool isSetRecollectionText;
	// クリア判定
	private bool clearFlag;
	#endregion
	#region 楓会話
	// 楓会話のカウント
	private int kaedeConversationCount;
	// 楓会話のフラグ
	private bool isKaedeConversation;
	#endregion
	#region 数字テンキー用
	// 数字テンキーの操作したかどうかを記録するのに使う
	private int[] tapNumberCount  = new int[5];
	// 数字テンキーの正解答え(配列で順番になってます)
	private int[] numberTnkeyAnswer = new int[]{ 1, 1, 0, 4, 1 };
	#endregion
	#region アルファベットテンキー用
	// アルファベットテンキーの表示用アルファベット文字
	private string[] alphabet = new string[]{ "a", "e", "c", "d", "r", "s", "l", "k" };
	// アルファベットテンキーの正解答え(配列で順番になってます)
	private int[] answer = new int[]{ 3, 0, 4, 7 };
	#endregion
	// そのステージで必要な変数
	private int[] tapCount  = new int[4];
	
	#region ゲーム開始
	/// <summary>
	/// Invoke calls SetRecollectionText by its string name after 0.1 seconds, so renaming that
	/// method breaks the call without a compile error. informationLight1 starts hidden here so that
	/// SecondaryFlash can reveal it later.
	/// </summary>
	private void Start()
	{
		this.flagManager = Singleton<FlagManager>.Instance;
		this.btnManager = Singleton<BtnManager>.Instance;
		this.serifManager = Singleton<SerifManager>.Instance;
		this.itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		this.uiManager = Singleton<UIManager>.Instance;
		this.stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();
		this.playerAction = Singleton<PlayerAction>.Instance;
		
		this.btnManager.DisableBtns();
		MyException.InVisible(this.informationLight1);
		
		if (!this.isSetRecollectionText) {
			Invoke("SetRecollectionText", 0.1f);
		}
	}
	#endregion
	/// <summary>
	///  クリアアニメーション
	/// </summary>
	public IEnumerator StageClear()
	{
		// Runs between EnableDefence and the DisableDefece in the final callback. It hides the
		// words panel and every active button before fading.
		this.btnManager.EnableDefence();
		if (!this.uiManager.fadeAnime.gameObject.activeSelf) {
			this.uiManager.fadeAnime.gameObject.SetActive(true);
		}
		
		if (this.btnManager.words.activeSelf) {
			this.btnManager.words.SetActive(false);
		}
		for (int count = 0; count < this.btnManager.btn.Length; count++) {
			if (this.btnManager.btn[count].activeSelf) {
				this.btnManager.btn[count].SetActive(false);
			}
		}
		
		// StartCoroutine returns at once, so the 1.2-second wait below starts with the 0.3-second
		// fade-in. The save happens in the fade-in's callback, before the fade-out begins.
		StartCoroutine(MyEffect.GoAlpha255(this.uiManager.fadeAnime, 0.3f, delegate() {
			this.stageManager.Save();
		}));
		yield return new WaitForSeconds(1.2f);
		StartCoroutine(MyEffect.GoAlpha0(this.uiManager.fadeAnime, 0.6f, delegate() {
			this.btnManager.DisableDefece();
		}));
	}
	/// <summary>
	/// ゲーム開始時やステージ移動時のフェードアニメーション用
	/// </summary>
	IEnumerator FadeEffect() 
	{
		// Same fade in, hold and fade out as StageClear, but it neither hides the buttons nor
		// saves.
		this.btnManager.EnableDefence();
		if (!this.uiManager.fadeAnime.gameObject.activeSelf) {
			this.uiManager.fadeAnime.gameObject.SetActive(true);
		}
		
		StartCoroutine(MyEffect.GoAlpha255(this.uiManager.fadeAnime, 0.3f, delegate() {
		}));
		yield return new WaitForSeconds(1.2f);
		StartCoroutine(MyEffect.GoAlpha0(this.uiManager.fadeAnime, 0.6f, delegate() {
			this.btnManager.DisableDefece();
		}));
	}
	#region TouchAction
	/// <summary>
	///  Touch Action Group
	/// </summary>
	/// <param name='_hit'>
	///  Hit.
	/// </param>
	public void TouchAction(Transform _hit) 
	{
		
		// The first matching branch wins. Keypad and character families are matched with Contains,
		// and every other object needs an exact name. A name that matches no branch does nothing.
		if (_hit.name.Contains("Character_")) {
			this.SetCharactorsSerif(_hit);
		} else if(_hit.name.Contains("AlphabetTenkeyBtn")) {
			this.OperateAlphabetTenkey(_hit);
		} else if(_hit.name == ("GetPicture")) {
			this.GetPicture(_hit);
		} else if(_hit.name == ("GetMemo")) {
			this.GetMemo(_hit);
		} else if(_hit.name == ("RemoveOutlet")) {
			this.RemoveWaterOutlet(_hit);
		} else if(_hit.name == ("SetMemo")) {
			this.SetMemo(_hit);
		} else if(_hit.name == ("Itemmemo")) {
			this.serifManager.EnableUpSerif("何の模様だろう…", "takahiro");
		} else if(_hit.name == ("Gimmic_UpFlowerBook")) {
			this.BranchPointAction();
		} else if(_hit.name == ("FlowerBook")) {
			this.OpenFlowerBook();
		} else if(_hit.name.Contains("NumberTenkeyBtn")) {
			this.OperateNumberTenkey(_hit);
		} else if(_hit.name == ("GetCutter")) {
			this.GetCutter(_hit);
		} else if(_hit.name == ("GetSpray")) {
			// 殺虫剤取得
			this.GetSpray(_hit);
		} else if(_hit.name == ("UpDoorChain")) {
			this.TakeOffChain(_hit);
		} else if(_hit.name == ("EscapeRoom")) {
			this.BadEndEscapeAction();
		} else if(_hit.name == ("Itemchaincutter")) {
			serifManager.EnableUpSerif("これでチェーンが切れるぞ･･･！", "takahiro");
		} else if(_hit.name == ("Itemspray")) {
			serifManager.EnableUpSerif("楓ちゃんには悪いけど･･･\nやるしかない･･･！", "takahiro");
		} else if(_hit.name == ("Dust")) {
			this.RemoveDust(_hit);
		} else if(_hit.name == ("GetDiary")) {
			this.GetDiary(_hit);
		} else if(_hit.name == ("ItemDiary")) {
			this.ReadDiary();
		} else if(_hit.name == ("GetLetter")) {
			this.GetLetter(_hit);
		} else if(_hit.name == ("ItemLetter")) {
			// 手紙を使えるか
			serifManager.EnableUpSerif("この手紙は………！\nこれならもしかして", "takahiro");
		} else if(_hit.name == ("UpLivingShelfBG")) {
		} else if(_hit.name == ("GoToTrueEnd")) {
			this.ShowTrueEffect();
		}
	}
	#endregion
	#region TouchAction2D
	/// <summary>
	///  TouchAction2D.
	/// </summary>
	/// <param name='_2Dhit'>
	///  _2D hit.
	/// </param>
	public void TouchAction2D(Transform _2Dhit)
	{
		// A "WordsAdbance" tap goes to the first sequence whose in-progress flag is set, in the
		// order listed. StartKaedeConversation and StageClear are started by string name.
		if (_2Dhit.name == "WordsAdbance" && this.isStartConversation) {
			// 楓会話(ランダム)
			StartCoroutine("StartKaedeConversation");
		} else if (_2Dhit.name == "WordsAdbance" && this.isReading) {
			// 日記
			this.ReadingDiary();
		} else if (_2Dhit.name == "WordsAdbance" && this.resolving) {
			// 決意
			this.ResolveSerif();
		} else if (_2Dhit.name == "WordsAdbance" && this.isPersuading) {
			// 説得
			this.PersuadeSerif();
		} else if (_2Dhit.name == "WordsAdbance" && this.isReadingletter) {
			// 手紙
			this.ReadingLetter();
		} else if (_2Dhit.name == "WordsAdbance" && this.isTalking) {
			// 最後の会話
			this.LastSerif();
		} else if (_2Dhit.name == "WordsClose" && this.clearFlag) {
			// ゲームが終わった時のとじるボタン
			StartCoroutine("StageClear");
		} else if (_2Dhit.name == "WordsClose" && this.isReadedletter) {
			// 手紙を読み終わった時
			StartCoroutine("HideKanade");
		} else if (_2Dhit.name == "BtnClose") {
			// 仮想鏡台のバツボタンタップ時
			this.ReSetMemo();
		} else if(_2Dhit.name == "BtnClose2" && this.isReaded) {
			// アバンの終了後に掲示されるボタンタップ時
			// 回想シーン
			StartCoroutine("FlashBackMemory");
		} else if(_2Dhit.name == ("BtnRight") || _2Dhit.name == ("BtnLeft")) {
			// Both arrow buttons try both hints; each hint method decides for itself whether its
			// conditions hold.
			this.WhereToFlasn();
			this.SecondaryFlash();
		}
	}
	#endregion
	#region ボタンにフラッシュを入れる
	/// <summary>
	/// 実質お飾り
	/// </summary>
	private void WhereToFlasn() 
	{
		// Flashes the shared information light the first time an arrow tap leaves
		// btnManager.stateNo at 5.
		if (isHintFlashed) {
			return;
		}
		if (btnManager.stateNo == 5) {
			uiManager.FlashInformationLight(uiManager.informationLight);
			isHintFlashed = true;
		}
	}
	/// <summary>
	/// 実質お飾り(パート2)
	/// </summary>
	private void SecondaryFlash() 
	{
		// Runs only after the number keypad is solved (isOpenBook). It flashes informationLight1
		// once, on an arrow tap that leaves stateNo at 0.
		if (!this.isOpenBook) {
			return;
		}
		if (isHintFlashed2) {
			return;
		}
		if (btnManager.stateNo == 0) {
			uiManager.FlashInformationLight(informationLight1);
			isHintFlashed2 = true;
		}
	}
	#endregion
	#region 分岐点アクション(花の本)
	/// <summary>
	/// 花の本をタップした時のアクション
	/// </summary>
	void BranchPointAction()
	{
		// The diary background appears only when both flagManager checks pass; otherwise tapping
		// the book does nothing.
		if ((flagManager.LovePoitChecker() && flagManager.ArchiveReadChecker())) {
			ShowDiary();
			return;
		}
	}
	#endregion
	#region 日記を発見
	/// <summary>
	/// 日記ゲット
	/// </summary>
	void ShowDiary()
	{
		MyException.Enable(this.bgDiary);
	}
	/// <summary>
	///  手帳取得
	/// </summary>
	/// <param name='_hit'>
	/// _hit名("GetDiary")を取る
	/// </param>
	void GetDiary(Transform _hit)
	{
		// Hides the tapped pickup, adds item index 3 and closes the gimmick view with the
		// "nikkibook" key.
		MyException.SetActive(_hit, false);
		// 正規で取る
		itemManager.ItemGet(3);
		// ギミックを閉じる
		btnManager.GimmicItemAction("nikkibook");
	}
	/// <summary>
	/// 日記を開く
	/// </summary>
	void ReadDiary()
	{
		// Each tap of the diary item disables the colliders on badEndItems and enables those on
		// trueEndItems, then advances the diary. Once the diary has been read, ReadingDiary
		// returns at once, but the collider changes still repeat.
		RemoveBadEndItems();
		EnableTrueEndItems();
		ReadingDiary();
	}
	/// <summary>
	/// 隠し要素でBadEnd時に出ているオブジェクトを消す処理
	/// </summary>
	void RemoveBadEndItems()
	{
		for(int count=0;count<badEndItems.Length;count++)
		{
			// Objects without a collider are skipped rather than touched.
			if((badEndItems[count].collider) != null)
			{
				badEndItems[count].collider.enabled = false;
			}
		}
	}
	/// <summary>
	/// 隠し要素でTrueEnd時に使うオブジェクトを出す処理
	/// </summary>
	void EnableTrueEndItems()
	{
		for(int count=0;count<trueEndItems.Length;count++)
		{
			if((trueEndItems[count].collider) != null)
			{
				trueEndItems[count].collider.enabled = true;
			}
		}
	}
	#endregion
	#region メモ
	/// <summary>
	///  メモ取得
	/// </summary>
	/// <param name='_hit'>
	/// _hit名("GetMemo")を取る
	/// </param>
	void GetMemo(Transform _hit)
	{
		// Hides the memo pickup and adds item index 0.
		MyException.SetActive(_hit, false);
		// 正規で取る
		itemManager.ItemGet(0);
		// ギミックを閉じる
		btnManager.GimmicItemAction("memo");
	}
	#endregion
	#region 時計
	/// <summary>
	/// 時計を取得する
	/// </summary>
	void GetClock()
	{
		// ギミックを閉じる
		btnManager.GimmicItemAction("clock");
		// フラグを立てる
		isGetCloclk = true;
	}
	#endregion
	#region 写真
	/// <summary>
	/// 写真取得
	/// </summary>
	/// <param name='_hit'>
	///  _hit名("GetPicture")を取る
	/// </param>
	void GetPicture(Transform _hit)
	{
		// Adds item index 1 and records the picture in isGetPicture.
		MyException.SetActive(_hit, false);
		// 正規で取る
		itemManager.ItemGet(1);
		// ギミックを閉じる
		btnManager.GimmicItemAction("photo_st8");
		
		isGetPicture = true;
	}
	#endregion
	#region メモオブジェクト選択ボトル
	/// <summary>
	/// 水道管の錆びを消す
	/// </summary>
	/// <param name='_hit'>
	///  _hit名("RemoveOutlet")を取る
	/// </param>
	void RemoveWaterOutlet(Transform _hit)
	{
		// Removing the rust hides that object and makes memoOutlet tappable.
		MyException.SetActive(_hit, false);
		memoOutlet.collider.enabled = true;
	}
	/// <summary>
	/// メモを水道管の周りに貼る
	/// </summary>
	/// <param name='_hit'>
	/// _hit名("SetMemo")を取る
	/// </param>
	void SetMemo(Transform _hit)
	{
		// The memo is placed only when UseItemCheck accepts "memo"; placing it consumes the memo
		// and shows the tapped object's renderer.
		if (itemManager.UseItemCheck("memo", false)) {
			itemManager.UseItemViewDisable("memo");
			_hit.renderer.enabled = true;
		}
	}
	/// <summary>
	/// 仮想鏡台の ×ボタンタップ時の動作
	/// </summary>
	void ReSetMemo()
	{
		// Runs on every BtnClose tap and does nothing unless the memo is showing on the outlet. It
		// then hides the memo and returns item 0, so the memo can be placed again.
		if (MyException.isRenderer(memoOutlet)) {
			memoOutlet.renderer.enabled = false;
			itemManager.ItemGet(0);
		}
	}
	#endregion
	#region アルファベットテンキー
	/// <summary>
	/// アルファベットテンキーの操作に関する事
	/// </summary>
	/// <param name='_hit'>
	/// _hit名("AlphabetTenkeyBtn_1～4")
	/// </param>
	void OperateAlphabetTenkey(Transform _hit)
	{
		// "AlphabetTenkeyBtn" is 17 characters long, so the text after it is parsed as the slot
		// index. For example, AlphabetTenkeyBtn2 selects slot 2. The index must fall within
		// tapCount's four slots and the four sprites.
		int suffix = int.Parse(_hit.name.Substring(17));
		
		// Each tap moves that slot to the next of the eight letters, wrapping from 8 back to 0.
		// For example, a slot at 7 ("k") becomes 0 and shows tenkey_a.
		tapCount[suffix]++;
		
		if (tapCount[suffix] == 8) {
			tapCount[suffix] = 0;
		}
		
		tenkeyAlphabet[suffix].SetSprite("tenkey_" + alphabet[tapCount[suffix]]);
		
		AnswerChecker();
	}
	/// <summary>
	/// アルファベットテンキー答え確認処理
	/// </summary>
	void AnswerChecker()
	{
		// Compares all four slots in order after every tap. The answer {3, 0, 4, 7} read through
		// the alphabet array is d, a, r, k.
		if (this.answer.SequenceEqual(this.tapCount)) {
			Match();
		}
	}
	/// <summary>
	/// アルファベットテンキーが一致した時の処理
	/// </summary>
	void Match()
	{
		// Once solved, the keypad and its buttons stop taking taps, so the slots can no longer
		// change. The living-room shelf becomes tappable.
		alphabetTenkey.collider.enabled = false;
		// 本棚を動かせるようにする
		livingShelf.collider.enabled = true;
		serifManager.OpenTenkeySerif();
		DisableAplhabetTenkeyBtnCollider();
	}
	/// <summary>
	/// アルファベットテンキーのCollider非有効化
	/// </summary>
	void DisableAplhabetTenkeyBtnCollider()
	{
		for(int count=0;count<alphabetTenkeyBtn.Length;count++)
		{
			alphabetTenkeyBtn[count].collider.enabled = false;
		}
	}
	#endregion
	#region 切断機
	/// <summary>
	/// カッター取得
	/// </summary>
	/// <param name='_hit'>
	///  _hit名("GetCutter")を取る
	/// </param>
	void GetCutter(Transform _hit)
	{
		// Guarded by isGetCutter, so a repeated tap cannot add the item twice.
		if (this.isGetCutter) {
			return;
		}
		MyException.SetActive(_hit, false);
		// 正規で取る
		itemManager.ItemGet(1);
		// ギミックを閉じる
		btnManager.GimmicItemAction("chaincutter");
		
		this.isGetCutter = true;
	}
	#endregion
	#region 殺虫剤
	/// <summary>
	/// 殺虫剤取得
	/// </summary>
	/// <param name='_hit'>
	/// _hit名("GetSpray")を取る
	/// </param>
	void GetSpray(Transform _hit)
	{
		// Adds item index 2 and sets isGetSpray, which SetCharactorsSerif requires before the
		// spray can be used on the character.
		MyException.SetActive(_hit, false);
		// 正規で取る
		itemManager.ItemGet(2);
		// ギミックを閉じる
		btnManager.GimmicItemAction("spray");
		
		this.isGetSpray = true;
	}
	#endregion
	#region 花の本開けたフラグ
	/// <summary>
	/// 花の本を開ける(画像変更だけ)
	/// 鍵をゲットしてないとタップ出来ないようにTextureChangeのGRC参照
	/// </summary>
	void OpenFlowerBook()
	{
		// Swaps the sprite only the first time. Its collider is enabled only by NumberMatch.
		if (this.isOpenFlowerBook) {
			return;
		}
		flowerBook.SetSprite("book_up_2");
		this.isOpenFlowerBook = true;
	}
	#endregion
	#region 数字テンキー
	/// <summary>
	/// 数字テンキーの操作に関して
	/// </summary>
	/// <param name='_hit'>
	/// _hit名("NumberTenkeyBtn_1~5")
	/// </param>
	void OperateNumberTenkey(Transform _hit)
	{
		// "NumberTenkeyBtn" is 15 characters long, so the text after it is the slot index (0 to
		// 4). Each tap advances that slot's digit, wrapping 10 back to 0.
		int suffix = int.Parse(_hit.name.Substring(15));
		
		tapNumberCount[suffix]++;
		
		if (tapNumberCount[suffix] == 10) {
			tapNumberCount[suffix] = 0;
		}
		
		// Sprite names are "t_" followed by the digit, such as t_4.
		tenkeyNumber[suffix].SetSprite("t_" + tapNumberCount[suffix]);
		
		AnswerNumberTenkeyChecker();
	}
	/// <summary>
	/// 数字テンキーの答えを確認
	/// </summary>
	void AnswerNumberTenkeyChecker()
	{
		// Slots start at 0, and slot 2's answer is also 0, so only the other four slots need taps
		// at first. For example, reaching 4 takes four taps.
		if (this.numberTnkeyAnswer.SequenceEqual(this.tapNumberCount)) {
			NumberMatch();
		}
	}
	/// <summary>
	/// 数字テンキーが一致した時の処理(本棚開けれるようにする)
	/// </summary>
	void NumberMatch()
	{
		// Opening the keypad enables the flower book's collider and sets isOpenBook, which lets
		// SecondaryFlash run.
		numberTenkey.collider.enabled = false;
		flowerBook.collider.enabled = true;
		serifManager.OpenTenkeySerif();
		DisableNumberTenkeyBtnCollider();
		
		isOpenBook = true;
	}
	/// <summary>
	/// 数字テンキーのCollider非有効化
	/// </summary>
	void DisableNumberTenkeyBtnCollider()
	{
		for(int count=0; count<numberTenkeyBtn.Length; count++)
		{
			numberTenkeyBtn[count].collider.enabled = false;
		}
	}
	#endregion
	#region 楓へ攻撃(殺虫剤)
	/// <summary>
	/// 楓へ殺虫剤を吹き付ける
	/// </summary>
	/// <param name='_hit'>
	///  _hit名("UpKaede")を取る
	/// </param>
	IEnumerator AttackToKaede(Transform _hit) 
	{
		// Timeline: the first line, then 1.5 seconds later the face change, sound and spray, then
		// 0.8 seconds later the shake and second line. Both character objects are then hidden, and
		// the chain becomes tappable for TakeOffChain.
		btnManager.EnableDefence();
		serifManager.EnableUpSerif(serifManager.Serif["撃退0"], "takahiro");
		yield return new WaitForSeconds(1.0f);
		yield return new WaitForSeconds(0.5f);
		kaede.SetFace("kyouki_shout");
		AudioController.Play("spray_se");
		StartCoroutine("SprayEffect");
		yield return new WaitForSeconds(0.8f);
		playerAction.tk2dCameraShakeEffect();
		serifManager.EnableUpSerif(serifManager.Serif["撃退1"], "kaede");
		upKaede.SetActive(false);
		bgKaede.SetActive(false);
		upChain.collider.enabled = true;
		btnManager.DisableDefece();
		//楓消える
	}
	/// <summary>
	/// 殺虫剤でAttackToKaede演出
	/// </summary>
	IEnumerator SprayEffect() {
		// Fades the mist to alpha 255 over 0.3 seconds, waits 0.5 seconds from that start, then
		// fades it out over 0.5 seconds.
		StartCoroutine(MyEffect.AlphaFade(this.sprayMist, 0.3f, 255.0f, null));
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(MyEffect.AlphaFade(this.sprayMist, 0.5f, 0.0f, delegate() {
		}));
	}
	#endregion
	#region チェーン外す
	/// <summary>
	/// チェーンを外す
	/// </summary>
	/// <param name='_hit'>
	///  _hit名 ("UpDoorChain")
	/// </param>
	void TakeOffChain(Transform _hit)
	{
		// Only with the chain cutter accepted by UseItemCheck. The cutter is consumed, both chain
		// images are removed, and the escape button becomes tappable.
		if (itemManager.UseItemCheck("chaincutter", false)) {
			itemManager.UseItemViewDisable("chaincutter");
			MyException.SetActive(_hit, false);
			MyException.Disable(bgChain);
			escapeBtn.collider.enabled = true;
		}
	}
	/// <summary>
	/// 家出ボタン押した時の処理
	/// </summary>
	void BadEndEscapeAction()
	{
		// Records flag value 9 through SetLoveItemHandedFlag before leaving for the BadEnd scene.
		flagManager.SetLoveItemHandedFlag(9);
		GoToBadEnd();
	}
	/// <summary>
	/// フェードしてシーン読み込んで終わり
	/// </summary>
	void GoToBadEnd() 
	{
		btnManager.EnableDefence();
		if (!this.uiManager.fadeAnime.gameObject.activeSelf) {
			this.uiManager.fadeAnime.gameObject.SetActive(true);
		}
		// The scene loads from the callback of the 1.5-second fade to alpha 255, with input held
		// by EnableDefence until then.
		StartCoroutine(MyEffect.AlphaFade(this.uiManager.fadeAnime, 1.5f, 255.0f, delegate() {
			Application.LoadLevel("BadEnd");
		}));
	}
	#endregion
	#region 
	/// <summary>
	/// リビング棚扉に落ちている手紙を隠す
	/// </summary>
	/// <param name='_hit'>
	///  _hit名("Dust")を取る
	/// </param>
	void RemoveDust(Transform _hit)
	{
		// Clearing the dust reveals the letter pickup.
		MyException.SetActive(_hit, false);
		MyException.Enable(letter);
	}
	#endregion
	#region 手紙取得
	/// <summary>
	/// 手紙取得
	/// </summary>
	/// <param name='_hit'>
	///  _hit名("GetLetter")を取る
	/// </param>
	void GetLetter(Transform _hit)
	{
		MyException.SetActive(_hit, false);
		
		// A held memo is removed from view before the letter, item index 4, is added.
		if (itemManager.CheckHaveItem("memo")) {
			itemManager.UseItemViewDisable("memo");
		}
		// 正規で取る
		itemManager.ItemGet(4);
		// ギミックを閉じる
		btnManager.GimmicItemAction("letter");
	}
	#endregion
	#region 日記
	/// <summary>
	/// 日記のお話し
	/// </summary>
	void ReadingDiary()
	{
		// 読まれてたらスルーする
		if(isReaded) {
			return;
		}
		
		serifManager.SetText(serifManager.Serif["日記"+readCount.ToString()]);
		
		if (readCount == 0) {
			itemManager.EnableItemBoxProtect();
			serifManager.EnableSerif("solo", string.Empty);
			serifManager.SetNamePlate(("takahiro"));
			serifManager.EnabledAdbanceBtn();
			
			isReading = true;
			
		} else if (readCount == 1) {
			serifManager.SetNamePlate(("kaede"));
		} else if (readCount == 18) {
			// The last step closes the sequence, marks it read and resets the counter. The
			// item-box lock set at step 0 is released later, by ResolveSerif's last step.
			serifManager.SetNamePlate(("takahiro"));
			serifManager.DisabledAdbanceBtn();
			btnManager.HideArrowBtns();
			isReading = false;
			
			isReaded = true;
			this.readCount = 0;
			return;
		}		
		readCount++;
	}
	#endregion
	#region 回想
	/// <summary>
	/// 回想シーンを見せる
	/// </summary>
	IEnumerator FlashBackMemory()
	{		
		// Started by name from a BtnClose2 tap after the diary is read. isFlashed is set only in
		// the final fade callback, so the guard applies after a run has finished.
		if (this.isFlashed) {
			yield break;
		}
		
		if (btnManager.gimmicUpFlg) {
			btnManager.GimmicClose();
		}
		
		btnManager.EnableDefence();
		btnManager.DisableBtns();
		
		// flashBacks[0] is the backdrop and must exist. The remaining sprites fade in 0.1 seconds
		// apart, hold for 0.8 seconds and fade out in the same order, and then the backdrop fades
		// out.
		StartCoroutine(MyEffect.AlphaFade(flashBacks[0], 0.2f, 255.0f, null));
		
		yield return new WaitForSeconds(0.3f);
		
		for (int i = 1; i < flashBacks.Length; i++) {
			StartCoroutine(MyEffect.AlphaFade(flashBacks[i], 0.3f, 255.0f, null));
			yield return new WaitForSeconds(0.1f);
		}
		
		yield return new WaitForSeconds(0.8f);
		
		for (int i = 1; i < flashBacks.Length; i++) {
			StartCoroutine(MyEffect.AlphaFade(flashBacks[i], 0.3f, 0.0f, null));
			yield return new WaitForSeconds(0.1f);
		}
		
		StartCoroutine(MyEffect.AlphaFade(flashBacks[0], 0.2f, 0.0f, delegate() {
			this.btnManager.DisableDefece();
			this.isFlashed = true;
			// The resolve dialogue begins in the same callback, right after input is released.
			ResolveSerif();
		}));
	}
	#endregion
	#region 決意
	/// <summary>
	/// 決意のセリフ
	/// </summary>
	void ResolveSerif()
	{
		// 決意したら通らない
		if (this.isResolved) {
			return;
		}
		
		serifManager.SetText(serifManager.Serif["決意"+resolveCount.ToString()]);
		
		if (resolveCount == 0) {
			serifManager.EnableSerif("solo", string.Empty);
			serifManager.SetNamePlate(("takahiro"));
			serifManager.EnabledAdbanceBtn();
			
			this.resolving = true;
			
		} else if (resolveCount == 6) {
			itemManager.DisableItemBoxProtect();
			serifManager.DisabledAdbanceBtn();
			isResolved = true;
			this.resolving = false;
		}
		resolveCount++;
	}
	#endregion
	#region 説得
	/// <summary>
	/// Steps 0 to 25 show keys 説得0 to 説得25. Steps with no branch, such as 7, 16, 17 and 24, change
	/// only the text and keep the previous plate and face.
	/// </summary>
	void PersuadeSerif()
	{
		// 説得したら通らない
		if (this.isPersuaded) {
			return;
		}
		
		serifManager.SetText(serifManager.Serif["説得"+persuadeCount.ToString()]);
		
		if (persuadeCount == 0) {
			MyException.Invaild(recollectionBtn);
			itemManager.EnableItemBoxProtect();
			serifManager.EnableSerif("solo", string.Empty);
			serifManager.SetNamePlate(("takahiro"));
			serifManager.EnabledAdbanceBtn();
			
			this.isPersuading = true;
		} else if (persuadeCount == 1) {
			serifManager.SetNamePlate("kaede");
			kaede.SetFace("kyouki_1");
		} else if (persuadeCount == 2) {
			serifManager.SetNamePlate(("takahiro"));
		} else if (persuadeCount == 3) {
			serifManager.SetNamePlate("kaede");
			kaede.SetFace("kyouki_ase");
		} else if (persuadeCount == 4) {
			serifManager.SetNamePlate(("takahiro"));
		} else if (persuadeCount == 5) {
			serifManager.SetNamePlate("kaede");
			kaede.SetFace("kyouki_angry");
		} else if (persuadeCount == 6) {
			serifManager.SetNamePlate(("takahiro"));
		} else if (persuadeCount == 8) {
			serifManager.SetNamePlate("kaede");
			kaede.SetFace("kyouki_ase");
		} else if (persuadeCount == 9) {
			serifManager.SetNamePlate(("takahiro"));
		} else if (persuadeCount == 10) {
			serifManager.SetNamePlate("kaede");
			kaede.SetFace("kyouki_angry");
		} else if (persuadeCount == 11) {
			serifManager.SetNamePlate(("takahiro"));
		} else if (persuadeCount == 12) {
			serifManager.SetNamePlate("kaede");
			kaede.SetFace("quiet");
		} else if (persuadeCount == 13) {
			serifManager.SetNamePlate(("takahiro"));
		} else if (persuadeCount == 14) {
			serifManager.SetNamePlate("kaede");
			StartCoroutine("OneTimeFaceChange");
		} else if (persuadeCount == 15) {
			serifManager.SetNamePlate(("takahiro"));
		} else if (persuadeCount == 18) {
			serifManager.SetNamePlate("kanade");
			kaede.SetFace("quiet_angry");
		} else if (persuadeCount == 22) {
			serifManager.SetNamePlate(("takahiro"));
		} else if (persuadeCount == 23) {
			serifManager.SetNamePlate("kanade");
			kaede.SetFace("quiet_angry");
			playerAction.tk2dCameraShakeEffect();
		} else if (persuadeCount == 25) {
			serifManager.SetNamePlate(("takahiro"));
			// The last step calls ReadingLetter directly, which sets 手紙0 over the 説得25 text and
			// sets isReadingletter. Clearing isPersuading then sends further advance taps to the
			// letter branch.
			this.ReadingLetter();
			this.isPersuaded = true;
			this.isPersuading = false;
		}
		persuadeCount++;
	}
	/// <summary>
	/// 指定時間で"quiet_angry"⇒"quiet"にする
	/// 変更するアニメーションは1回で完結
	/// </summary>
	IEnumerator OneTimeFaceChange() 
	{
		kaede.SetFace("quiet_angry");
		yield return new WaitForSeconds(0.2f);
		kaede.SetFace("quiet");
	}
	#endregion
	#region 手紙
	/// <summary>
	/// 手紙のお話し
	/// </summary>
	void ReadingLetter()
	{
		// 読まれてたらスルーする
		if(isReadedletter) {
			return;
		}
		
		serifManager.SetText(serifManager.Serif["手紙"+letterCount.ToString()]);
		
		if (letterCount == 0) {
			itemManager.EnableItemBoxProtect();
			serifManager.EnableSerif("solo", string.Empty);
			serifManager.SetNamePlate(("takahiro"));
			serifManager.EnabledAdbanceBtn();
			
			isReadingletter = true;
			
		} else if (letterCount == 4) {
			kaede.SetFace("kyouki_angry");
		} else if (letterCount == 7) {
			kaede.SetFace("kyouki_ase");
		} else if (letterCount == 11) {
			kaede.SetFace("normal_ase");
		} else if (letterCount == 13) {
			kaede.SetFace("quiet");
		} else if (letterCount == 14) {
			serifManager.DisabledAdbanceBtn();
			isReadedletter = true;
			isReadingletter = false;
		}		
		letterCount++;
	}
	#endregion
	#region 楓退場
	/// <summary>
	/// 楓を消す
	/// </summary>
	IEnumerator HideKanade()
	{
		// Has no guard of its own, so it runs on each WordsClose tap while isReadedletter is true.
		// All door shadows fade in together, then after 1.5 seconds RemoveChain starts by name.
		if (btnManager.gimmicUpFlg) {
			btnManager.GimmicClose();
		}
		btnManager.EnableDefence();
		for (int count=0; count<bgDoorShadow.Length; count++) {
			StartCoroutine(MyEffect.AlphaFade(bgDoorShadow[count], 0.3f, 255.0f, null));
		}
		btnManager.GimmicItemClose();
		yield return new WaitForSeconds(1.5f);
		StartCoroutine("RemoveChain");
	}
	#endregion
	#region チェーン外す
	/// <summary>
	/// Both chains fade out over 0.5 seconds. The door sprite swap and the TrueEnd effect wait for
	/// the upChain fade's callback.
	/// </summary>
	IEnumerator RemoveChain()
	{
		btnManager.EnableDefence();
		StartCoroutine(MyEffect.AlphaFade(bgChain, 0.5f, 0.0f, null));
		StartCoroutine(MyEffect.AlphaFade(upChain, 0.5f, 0.0f, delegate() {
			door.SetSprite("living_up_door_1");
			this.ShowTrueEffect();
		}));
		yield return new WaitForSeconds(1.0f);
	}
	#endregion
	#region TrueEnd移行前の出現演出
	/// <summary>
	/// Also reached directly by tapping the GoToTrueEnd object. It darkens effectFade to 180 over
	/// 0.6 seconds, then plays the animation and starts ShakeCamera by name.
	/// </summary>
	void ShowTrueEffect() 
	{
		btnManager.EnableDefence();
		StartCoroutine(MyEffect.AlphaFade(effectFade, 0.6f, 180.0f, delegate() {
			kanade.animation.Play("TrueEndAnime");
			StartCoroutine("ShakeCamera");
		}));
	}
	/// <summary>
	/// Shakes 0.5 seconds after the animation starts, then opens the last dialogue at step 0
	/// another 0.5 seconds later.
	/// </summary>
	IEnumerator ShakeCamera() 
	{
		yield return new WaitForSeconds(0.5f);
		playerAction.tk2dCameraShakeEffect();
		yield return new WaitForSeconds(0.5f);
		LastSerif();
	}
	#endregion
	#region TrueEnd終了時に出るセリフ
	/// <summary>
	/// TrueEnd移行前にある会話
	/// </summary>
	void LastSerif()
	{
		// クリア済みなら動作を中断
		if(isClear) {
			return;
		}
		
		btnManager.DisableDefece();
		
		if(lastSerifCount <= 7) {
			serifManager.SetText(serifManager.Serif["LastSerif"+lastSerifCount.ToString()]);
		}
		
		if (lastSerifCount == 0) {
			itemManager.EnableItemBoxProtect();
			serifManager.EnableSerif("solo", string.Empty);
			serifManager.SetNamePlate(("takahiro"));
			serifManager.EnabledAdbanceBtn();
			
			isTalking = true;
		} else if (lastSerifCount == 1) {
			StartCoroutine(MyEffect.AlphaFade(effectFade, 0.6f, 0.0f, null));
			serifManager.SetNamePlate("kanade");
		} else if (lastSerifCount == 3) {
			serifManager.SetNamePlate(("takahiro"));
		} else if (lastSerifCount == 4) {
			serifManager.SetNamePlate("kanade");
		} else if (lastSerifCount == 7) {
			serifManager.SetNamePlate(("takahiro"));
		} else if (lastSerifCount == 8) {
			GoToTrueEnding();
			return;
		}
		lastSerifCount++;
	}
	/// <summary>
	/// TrueEndへ行くための処理
	/// </summary>
	void GoToTrueEnding() 
	{
		btnManager.EnableDefence();
		btnManager.DisableBtns();
		serifManager.HideTextWindow();
		
		if (!uiManager.fadeAnime.gameObject.activeSelf) {
			uiManager.fadeAnime.gameObject.SetActive(true);
		}
		// The fade image is reset to transparent white, so the 3-second fade to 255 starts from
		// zero alpha before TrueEnd loads.
		uiManager.fadeAnime.color = new Color(1f, 1f, 1f, 0f);
		StartCoroutine(MyEffect.AlphaFade(uiManager.fadeAnime, 3.0f, 255.0f, delegate() {
			Application.LoadLevel("TrueEnd");
		}));
	}
	#endregion
	#region 楓会話(Random)
	/// <summary>
	/// 楓Randomを少しずつ表示する
	/// </summary>
	IEnumerator StartKaedeConversation()
	{
		// 会話終わったらreturn
		if(isEndStartSerif) {
			yield break;
		}
		
		serifManager.SetText(serifManager.Serif["楓会話1_"+startConversationCount.ToString()]);
		
		if (startConversationCount == 0) {
			serifManager.EnableSerif("solo", string.Empty);
			serifManager.EnabledAdbanceBtn();
			serifManager.SetNamePlate("kaede");
			kaede.SetFace("normal_1");
			
			this.isStartConversation = true;
		} else if (startConversationCount == 1) {
			serifManager.SetNamePlate(("takahiro"));
		} else if (startConversationCount == 2) {
			kaede.SetFace("normal_ase");
			serifManager.SetNamePlate("kaede");
		} else if (startConversationCount == 3) {
			// For one second the text is hidden and the advance button's collider is off, so no
			// tap can skip the face change to "kyouki_2".
			btnManager.EnableDefence();
			serifManager.wordsText.enabled = false;
			kaede.SetFace("normal_2");
			btnManager.wordsAdbance.collider2D.enabled = false;
			yield return new WaitForSeconds(1.0f);
			btnManager.wordsAdbance.collider2D.enabled = true;
			serifManager.wordsText.enabled = true;
			kaede.SetFace("kyouki_2");
			btnManager.DisableDefece();
		} else if (startConversationCount == 4) {
			serifManager.SetNamePlate(("takahiro"));
		} else if (startConversationCount == 5) {
			serifManager.SetNamePlate("kaede");
			kaede.SetFace("smile_0");
		} else if (startConversationCount == 6) {
			kaede.SetFace("kyouki_0");
		} else if (startConversationCount == 7) {
			kaede.SetFace("kyouki_3");
		} else if (startConversationCount == 8) {
			kaede.SetFace("kyouki_2");
		} else if (startConversationCount == 9) {
			kaede.SetFace("kyouki_1");
		} else if (startConversationCount == 10) {
			kaede.SetFace("kyouki_0");
		} else if (startConversationCount == 11) {
			playerAction.tk2dCameraShakeEffect();
			serifManager.SetNamePlate(("takahiro"));
		} else if (startConversationCount == 12) {
			serifManager.SetNamePlate("kaede");
		} else if (startConversationCount == 13) {
			serifManager.SetNamePlate(("takahiro"));
		} else if (startConversationCount == 14) {
			// The last step records the stage flag and sets isEndStartSerif. It breaks before the
			// increment, so later calls return at the guard.
			serifManager.DisabledAdbanceBtn();
			this.isStartConversation = false;
			flagManager.Flag[("st10楓会話終了")] = true;
			this.isEndStartSerif = true;
			yield break;
		}		
		startConversationCount++;
	}
	#endregion
	#region キャラクター
	/// <summary>
	/// タップ時の吹き出しとセリフ
	/// </summary>
	/// <param name='_hit'>
	/// _hit名("<キャラ名>_<No>")を取る
	/// </param>
	void SetCharactorsSerif(Transform _hit) 
	{
		//まだ決意してないときのタップはスルーさせる
		if(flagManager.Flag[("会話")] || serifManager.isActiveTextWindow) {
			return;
		}
		
		// セリフ終わってない時(ゲーム開始時)
		if (!this.isEndStartSerif) {
			StartCoroutine("StartKaedeConversation");
			return;
		}
		
		/*==============================*\
		* ゲーム開始時の楓ランダムを閉じた時
		\*==============================*/
		if (isGetSpray && itemManager.UseItemCheck("spray", false)) {
			
			if(isReaded) {
				serifManager.EnableUpSerif("…いや、これは使うべきじゃない\n奏ちゃんの誤解を解くことができるものは…", "takahiro");
				return;
			}
			
			itemManager.UseItemViewDisable("spray");
			StartCoroutine(AttackToKaede(_hit));
		
		} else if(itemManager.UseItemCheck("letter", false) && isResolved && isReaded) {
			itemManager.UseItemViewDisable("letter");
			PersuadeSerif();
		} else {
			RandomSerif();
		}
	}
	void RandomSerif()
	{
		// Shows the single line keyed 楓ランダム_0 in a bubble.
		serifManager.EnableUpSerif(serifManager.Serif["楓ランダム_0"], "kaede");
	}
	
	#endregion
	#region 自キャラの回想
	void SetRecollectionText() {
		// Hands the "回想" text to uiManager once; the flag stops Start from scheduling it again.
		this.isSetRecollectionText = true;
		uiManager.SetRecollectionText(serifManager.Serif["回想"]);
	}
	#endregion
	#region クリアセリフ
	void ClearSerif() 
	{
		// Setting clearFlag makes the next WordsClose tap start StageClear.
		serifManager.EnableUpSerif(serifManager.Serif["クリアSerif0"], "kaede");
		this.clearFlag = true;
	}
	#endregion
	#region 楓会話
	void KaedeConversation()
	{
		// Steps 0 to 2 show keys 楓会話0_0 to 楓会話0_2. Step 2 sets the "楓会話終了" flag and returns
		// without incrementing the counter.
		serifManager.SetText(serifManager.Serif["楓会話0_"+kaedeConversationCount.ToString()]);
		
		if (kaedeConversationCount == 0) {
			serifManager.EnableSerif("solo", string.Empty);
			serifManager.EnabledAdbanceBtn();
			
			this.isKaedeConversation = true;
		} else if (kaedeConversationCount == 1) {
			kaede.SetFace("smile_0");
			serifManager.HideNamePlate();
		} else if (kaedeConversationCount == 2) {
			serifManager.SetNamePlate(("takahiro"));
			serifManager.DisabledAdbanceBtn();
			this.isKaedeConversation = false;
			flagManager.Flag[("楓会話終了")] = true;
			return;
		}		
		kaedeConversationCount++;
	}
	#endregion
	#region 動かない選択ボタンを押された時用のセリフ
	/// <summary>
	/// Each of these methods shows one fixed serifManager line as a speech bubble under the
	/// takahiro name.
	/// </summary>
	void ItemPictureSerif() 
	{
		serifManager.EnableUpSerif(serifManager.Serif[("写真7")], ("takahiro"));
	}
	void HowToSerif() 
	{
		serifManager.EnableUpSerif(serifManager.Serif[("どうしたら")], ("takahiro"));
	}
	//好感度UPセリフ
	void UpLovePointSerif() 
	{
		serifManager.EnableUpSerif(serifManager.Serif[("好感度Upセリフ")], ("takahiro"));
	}
	void OutletPatternSerof() 
	{
		serifManager.EnableUpSerif(serifManager.Serif[("変な模様が")], ("takahiro"));
	}
	void MemorialBubbleSerif() 
	{
		serifManager.EnableUpSerif(serifManager.Serif[("シャボン玉")], ("takahiro"));
	}
	void WasherSerif() 
	{
		serifManager.EnableUpSerif(serifManager.Serif[("洗剤だ")], ("takahiro"));
	}
	void HangerSerif() 
	{
		serifManager.EnableUpSerif(serifManager.Serif[("歪んだハンガー")], ("takahiro"));
	}
	void ItemPenSerif() 
	{
		serifManager.EnableUpSerif(serifManager.Serif[("ペンだ")], ("takahiro"));
	}
	void TowelSerif() 
	{
	serifManager.EnableUpSerif(serifManager.Serif[("ペンだ")], ("takahiro"));
	}
	void SmutPictureSerif() 
	{
		serifManager.EnableUpSerif(serifManager.Serif[("ペンだ")], ("takahiro"));
	}
	void CleanPictureSerif() 
	{
		serifManager.EnableUpSerif(serifManager.Serif[("ペンだ")], ("takahiro"));
	}
	#endregion
}
