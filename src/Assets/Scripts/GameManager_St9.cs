/*
 * Runs stage 9's puzzle room. Taps on 3D objects and 2D UI buttons arrive by object name and are
 * routed to handlers. These handlers pick up items, work a five-dial letter lock, flip the poster,
 * and turn the toilet paper, which is then cut by a horizontal swipe. Handing the photo to Kaede
 * shows the clear line. Closing that text window then starts the stage-clear UI. Handing her the
 * clock instead raises her affection. The scene's manager objects are found by name in Start, and
 * every handler depends on them.
 */
using UnityEngine;
using System;
using System.Xml.XPath;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameManager_St9 : MonoBehaviour {
	
	private FlagManager flagManager;
	private BtnManager btnManager;
	private SerifManager serifManager;
	private ItemManager itemManager;
	private UIManager uiManager;
	private StageManager stageManager;
	
	private UIInput playerInput;
	/// <summary>
	/// Each dial shows one of these eight letters. A dial's entry in tapCount is an index into this
	/// array.
	/// </summary>
	private string[] alphabet = new string[] { "a", "e", "c", "b", "r", "s", "l", "k" };
	/// <summary>
	/// The lock opens when the five dials' tap counts, read left to right, equal these indices
	/// exactly.
	/// </summary>
	private int[] answer = new int[] { 3, 6, 0, 2, 7 };
	private int[] tapCount = new int[5];
	
	public Kaede kaede;
	public tk2dSprite[] doorShadow;
	public GameObject tenkey;
	public GameObject[] tenkeyBtn;
	public tk2dSprite[] tenkeyAlphabet;
	public GameObject oneRoomShelf;
	public tk2dSprite toiletPaper;
	public GameObject bgPoster;
	public GameObject bgClock;
	
	private bool isFlashed;
	private bool isGetCloclk;
	private bool isGetPicture;
	
	// スワイプ情報参照
	private Touch playerTouch;
	// スワイプ開始位置
	private Vector2 sartPos;
	// スワイプ距離、方向
	private Vector2 direction;
	// スワイプ終了位置
	private Vector2 endPos;
	// スワイプ判定用の距離 inspectorで調整出来るように宣言しています
	public float judgeRange;
	
	private bool isRotated;
	private bool isCutPaper;
	
	
	
	// Use this for initialization
	void Start () {
		
		this.flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
		this.btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
		this.serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
		this.itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		this.uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		this.stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();
		LoveItemSetter();
		// A 0.1 second delay before the recollection text is set. The flag skips the call if the
		// text has already been set.
		if(!this.isSetRecollectionText) Invoke("SetRecollectionText", 0.1F);
	}
	
	private void LoveItemSetter(){
		// If the love item for index 8 has already been counted, the clock that would be handed
		// over is removed from the background.
		if(flagManager.LovePointCheckOne(8)){this.bgClock.SetActive(false);}
		
	}
	
	public void ReleaseArchive(){
		// The text must match this fixed string exactly, with no trimming or alternative formats.
		// The input form's collider is then disabled, so the archive is released only once.
		if(this.uiManager.PlayerInputText == "12月19日"){
			print ("Success Test ===== ");
			this.uiManager.inputForm.collider2D.enabled = false;
			this.flagManager.SetArchiveReleasedFlag(7);
			this.uiManager.ReleaseArchiveAction(7);
		}
	}
	
	public IEnumerator StageClear(){
		// Hides the text window and every stage button before asking the UI manager to show the
		// clear button.
		if(!this.uiManager.fadeAnime.gameObject.activeSelf)	this.uiManager.fadeAnime.gameObject.SetActive(true);
		if(btnManager.words.activeSelf) btnManager.words.SetActive(false);
		for(var i = 0; i < this.btnManager.btn.Length; i++){
			if(this.btnManager.btn[i].activeSelf) this.btnManager.btn[i].SetActive(false);
		}
		StartCoroutine(this.uiManager.EnableClearBtn());
		yield return null;
	}
	
	private IEnumerator FadeEffect(){

		this.btnManager.EnableDefence();
		if(!this.uiManager.fadeAnime.gameObject.activeSelf)	this.uiManager.fadeAnime.gameObject.SetActive(true);
		// Fades in over 0.3 seconds, then holds for 1.2 seconds before fading out over 0.6
		// seconds. The defence layer blocks input until the fade-out callback removes it.
		StartCoroutine(MyEffect.GoAlpha255(this.uiManager.fadeAnime, 0.30f, delegate(){}));
		yield return new WaitForSeconds(1.2f);
		StartCoroutine(MyEffect.GoAlpha0(this.uiManager.fadeAnime, 0.60f, delegate(){ this.btnManager.DisableDefece();}));
		
	}


	
	/// <summary>
	/// The order of checks matters. Name matches using Contains are tested before exact names, so
	/// any object whose name contains "Character_" goes to the character handler, whatever else its
	/// name holds.
	/// </summary>
	public void TouchAction(Transform _hit){
		if(_hit.name.Contains("Character_")) {
			SetCharactorsSerif(_hit);
		}else if(_hit.name.Contains("ItemPicture")){
			ItemPictureSerif();
		}else if(_hit.name == "ItemClock"){
			ClockSerif();
		}else if(_hit.name.Contains("Itemmemo_bglay") || _hit.name.Contains("Itemmemo_white")){
			MemoSerif();
		}else if(_hit.name.Contains("TenkeyBtn")){
			OperateTenkey(_hit);
		}else if(_hit.name == "GetPicture"){
			GetPicture(_hit);
		}else if(_hit.name == "Item0"){
			GetClock();
		}else if(_hit.name == "ToiletPaper"){
			RotateToiletPaper();
		}else if(_hit.name == "Item2"){
			GetMemo2();
		}else if(_hit.name== "Poster"){
			RemovePoster(_hit);
		}
	}
	
	public void TouchAction2D(Transform _2Dhit){
		
		if(_2Dhit.name == "WordsAdbance" && this.isKaedeConversation){
			KaedeConversation();
		}else if(_2Dhit.name == "WordsClose" && this.clearFlag){
			StartCoroutine("StageClear");
		}else if(_2Dhit.name == "BtnRight" || _2Dhit.name == "BtnLeft"){
			// Pressing either view-turn button can trigger the information-light flash.
			// WhereToFlasn limits it to once, and only on view 5.
			WhereToFlasn();
		}
		
	}
	
	
	private void WhereToFlasn(){
		if(this.isFlashed) return;
		if(btnManager.stateNo == 5) {
			this.uiManager.FlashInformationLight(uiManager.informationLight);
			this.isFlashed = true;
		}
	}
	
	
	private void GetMemo2(){
		btnManager.GimmicItemAction("memo_bglay");
	}
	private void GetClock(){
		btnManager.GimmicItemAction("clock");
		this.isGetCloclk = true;
	}
	private void GetPicture(Transform _hit){
		MyException.SetActive(_hit, false);
		itemManager.ItemGet(1);
		btnManager.GimmicItemAction("photo_st9");
		this.isGetPicture = true;
	}
	
	
	
	private void Update(){
		// Swipe detection runs only after the paper has been turned and stops for good once it is
		// cut.
		if(this.isCutPaper) return;
		if(!this.isRotated) return;
		if(Input.touchCount > 0) {
			GetObjectName();
		}
	}
	private void GetObjectName(){
		//クリックされた座標を取得
		var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit ray_hit = new RaycastHit();
		
		//Rayを投射し、なんかのコライダにあたったかどうかを判定。
		if (Physics.Raycast(ray , out ray_hit, Mathf.Infinity) == true) {
			ObjectNamePerInstruct(ray_hit.transform);
		}
	}
	
	private void ObjectNamePerInstruct(Transform _hit){
		if(_hit.name == "ToiletPaper"){
			GetSwipeInformation();
		}
	}
	
	
	//===========================================================================
	// スワイプしている時のイベントを取得、処理を実行するメソッド

	private void GetSwipeInformation(){
		// Only the first touch is read. direction changes only during Moved, so a tap with no
		// movement keeps the value left over from the last swipe.
		this.playerTouch = Input.GetTouch (0);

		switch (playerTouch.phase) {
		case TouchPhase.Began:
			this.sartPos = playerTouch.position;
			break;
		case TouchPhase.Moved:
			this.direction = playerTouch.position - sartPos;
			break;
		case TouchPhase.Ended:
			this.endPos = playerTouch.position;
			break;
		}
		print ("  sartPos  =========== " + this.sartPos);
		print ("  direction  =========== " + this.direction);
		print ("  endPos  =========== " + this.endPos);
		JudgeSwipe();
	}

	private void JudgeSwipe(){
		
		// Only horizontal distance is compared, so either direction cuts. For example, with
		// judgeRange 100, a touch that starts at x=200 and moves to x=90 gives direction.x = -110,
		// which is at most -100, so the paper is cut.
		if (this.direction.x >= judgeRange) { 
			CuttingPaper();
		}else if(this.direction.x <= -judgeRange){
			CuttingPaper();
		}

	}
	

	private void RotateToiletPaper(){
		this.toiletPaper.SetSprite("toiletpaper_up_2");
		isRotated = true;
	}
	
	private void CuttingPaper(){
		// Setting isCutPaper makes Update ignore touches from now on, so the item is given only
		// once.
		this.toiletPaper.gameObject.SetActive(false);
		this.itemManager.ItemGet(4);
		btnManager.GimmicItemAction("memo_white");
		this.isCutPaper = true;
	}
	
	private void RemovePoster(Transform _hit){
		MyException.SetActive(_hit, false);
		MyException.Hide(bgPoster);
	}
	
	private void OperateTenkey(Transform _hit){
		// "TenkeyBtn" is 9 characters long, so the rest of the name is the dial index. For
		// example, "TenkeyBtn3" gives 3. The index must be 0 to 4 to fit tapCount.
		var no = int.Parse(_hit.name.Substring(9));
		this.tapCount[no]++;
		// Wraps the count after the eighth letter. A dial at 7 goes to 8 and is reset to 0,
		// showing "tenkey_a" again.
		if(this.tapCount[no] == 8) this.tapCount[no] = 0;
		this.tenkeyAlphabet[no].SetSprite(("tenkey_" + alphabet[this.tapCount[no]]));
		AnswerChecker();
	}
	private void AnswerChecker(){
		// Checked after every tap, so the lock opens as soon as the dials match, with no confirm
		// step.
		if(Enumerable.SequenceEqual(this.answer, this.tapCount)){
			Match();
		}
	}
	
	private void Match(){
		// Turns off the lock and every dial button, and turns on the shelf. Once solved, the dials
		// can no longer be changed.
		tenkey.collider.enabled = false;
		oneRoomShelf.collider.enabled = true;
		serifManager.OpenTenkeySerif();
		DisableTenkeyBtnCollider();
	}
	
	private void DisableTenkeyBtnCollider(){
		for(var i = 0; i < tenkeyBtn.Length; i++){
			tenkeyBtn[i].collider.enabled = false;
		}
	}
	
	
	
	
	
	
	private void SetCharactorsSerif(Transform _hit){
		// No reply while a conversation flag is set or a text window is already open.
		if(this.flagManager.Flag["会話"] || this.serifManager.isActiveTextWindow) return;
		// The photo is checked before the clock. If both are held and both are selected for use,
		// the photo wins and the stage clears.
		if(this.isGetPicture && itemManager.UseItemCheck("photo_st9")){
			itemManager.UseItemViewDisable("photo_st9");
			kaede.SetFace("smile_0");
			ClearSerif();
			// Turning off Kaede's collider stops any further character taps once the clear line
			// has been shown.
			_hit.collider.enabled = false;
		}else if(this.isGetCloclk && itemManager.UseItemCheck("clock")){
			itemManager.UseItemViewDisable("clock");
			flagManager.SetLoveItemHandedFlag(8);
			serifManager.EnableUpSerif(serifManager.Serif["好感度Upセリフ"], "kaede");
			kaede.SetFace("smile_0");
		}else{
			RandomSerif();
		}
	}
	
	
	private int preRandomNo;



	private void RandomSerif(){
		// The integer overload returns 0 to 5. A roll equal to the previous one is re-rolled by
		// recursion, so the same line never shows twice in a row. preRandomNo starts at 0, so the
		// first line is never number 0.
		var randomNo = UnityEngine.Random.Range(0, 6);
		if(this.preRandomNo == randomNo){
			RandomSerif();
			return;
		}
		this.preRandomNo = randomNo;
		RandomNoByFace(randomNo);
		serifManager.EnableUpSerif(serifManager.Serif["楓ランダム_"+randomNo], "kaede");
	}
	private bool isSetRecollectionText;
	private void SetRecollectionText(){
		this.isSetRecollectionText = true;
		this.uiManager.SetRecollectionText(this.serifManager.Serif["回想"]);
	}
	private void RandomNoByFace(int _no){
		if(_no == 0) kaede.SetFace("normal_ase");
		else if(_no == 1 || _no == 2 || _no == 4) kaede.SetFace("smile_0");
		else if(_no == 3) kaede.SetFace("smile_1");
	}
	
	
	
	private bool clearFlag;
	private void ClearSerif(){
		serifManager.EnableUpSerif(serifManager.Serif["クリアSerif0"], "kaede");
		// Lets the WordsClose button in TouchAction2D start StageClear. Before this, that button
		// does nothing here.
		this.clearFlag = true;
	}
	
	
	
	
	
	private int kaedeConversationCount;
	private bool isKaedeConversation;
	
	
	/// <summary>
	/// Shows line kaedeConversationCount, then takes a step for that count. At 0 the window opens,
	/// and at 1 Kaede smiles. At 2 the conversation flag is set and the method returns without
	/// counting up, so the count stays at 2.
	/// </summary>
	private void KaedeConversation(){
		serifManager.SetText(serifManager.Serif["楓会話0_"+kaedeConversationCount]);
		if(kaedeConversationCount == 0){
			this.serifManager.EnableSerif("solo");
			this.serifManager.EnabledAdbanceBtn();
			this.isKaedeConversation = true;
		}else if(kaedeConversationCount == 1){
			kaede.SetFace("smile_0");
			this.serifManager.HideNamePlate();
		}else if(kaedeConversationCount == 2){
			this.serifManager.SetNamePlate("takahiro");
			this.serifManager.DisabledAdbanceBtn();
			this.isKaedeConversation = false;
			this.flagManager.Flag["楓会話終了"] = true;
			return;
		}
		kaedeConversationCount++;
	}
	
	
	
	
	
	private void ItemPictureSerif(){
		serifManager.EnableUpSerif(serifManager.Serif["写真8"], "takahiro");
	}
	
	private void HowToSerif(){
		serifManager.EnableUpSerif(serifManager.Serif["どうしたら"], "takahiro");
	}
	private void UpLovePointSerif(){
		serifManager.EnableUpSerif(serifManager.Serif["好感度Upセリフ"], "takahiro");
	}
	private void OutletPatternSerof(){
		serifManager.EnableUpSerif(serifManager.Serif["変な模様が"], "takahiro");
	}
	private void ClockSerif(){
		serifManager.EnableUpSerif(serifManager.Serif["時計"], "takahiro");
	}
	private void MemoSerif(){
		serifManager.EnableUpSerif(serifManager.Serif["謎のメモ"], "takahiro");
	}
	
}
