/*
 * Runs the puzzles of one stage: it routes touches on scene objects and 2D buttons to handlers
 * that hand out items, play dialogue and move sprites through timed fades. The kitchen sink works
 * as a small state machine spread over flags: the first touch starts the water, room moves fill
 * the pool, then the detergent and the reshaped hanger unlock the bubble effect. A four-button
 * color lock compares per-button tap counts with a fixed answer and opens a box on a match.
 * Handing the picture to the character runs a two-step dialogue whose end lets the close button
 * start the clear sequence.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class GameManager_St4 : MonoBehaviour {

	private FlagManager flagManager;
	private BtnManager btnManager;
	private SerifManager serifManager;
	private ItemManager itemManager;
	private UIManager uiManager;
	private StageManager stageManager;
	private UIInput playerInput;
	public Kaede kaede;

	public tk2dSprite[] doorShadow;

	public GameObject tenkey;
	public GameObject[] tenkeyBtn;
	public tk2dSprite[] tenkeyAlphabet;
	public GameObject oneRoomBox;

	public tk2dSprite waterFlow;
	public tk2dSpriteAnimator waterFlowAnime;
	public tk2dSprite poolWater;

	public GameObject bubbls;
	public tk2dSprite[] bubble;
	/// <summary>
	/// Animation suffixes indexed by bubble position, so the bubble array must not be longer than
	/// this array.
	/// </summary>
	private string[] animeName = new string[]{"Green","Blue","Yellow","Red",};

	public GameObject bgPen;

	private bool isWaterFlow = false;
	private bool isPool = false;
	/// <summary>
	/// Number of left/right room moves counted after the water starts, before the pool appears.
	/// </summary>
	private int moveRoomCount = 0;
	private bool isUseWasher = false;
	private bool isGetPicture = false;
	private bool isGetPen = false;
	private bool isFlashed = false;
	/// <summary>
	/// Tap count of each lock button, cycling 0 to 3; each value picks a sprite from colorPlate and
	/// is compared with answer.
	/// </summary>
	private int[] tapCount = new int[4];
	private string[] colorPlate = new string[]{"bule", "green", "red", "yellow"};
	/// <summary>
	/// Solved state: button 0 at 0 taps (or 4), button 1 at 3, button 2 at 1 and button 3 at 2.
	/// </summary>
	private int[] answer = new int[]{0, 3, 1, 2};
	/// <summary>
	/// Last random line index, kept so two touches in a row never give the same line.
	/// </summary>
	private int preRandomNo = 0;
	private bool isSetRecollectionText = false;

	private bool clearFlag = false;
	private bool clearTalking = false;
	private int clearSerifCount = 0;
	private int kaedeConversationCount = 0;
	private bool isKaedeConversation = false;

	// Use this for initialization
	void Start () {
		flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
		btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
		serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
		itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();
		LoveItemSetter();
		if(!isSetRecollectionText){
			// Delayed by 0.1 seconds, so the dialogue table is read a moment after the manager
			// references above are fetched.
			Invoke("SetRecollectionText",0.1f);
		}
	}

	private void LoveItemSetter(){
		// Hides the background pen when the love-point check for 3 passes; GetPen sets the
		// matching love item flag 3.
		if(flagManager.LovePointCheckOne(3)){
			bgPen.SetActive(false);
		}
	}

	public void ReleaseArchive(){
		// Needs an exact string match; on success the input collider is disabled, so no further
		// answers can be sent.
		if(uiManager.PlayerInputText == "5月"){
			print("Success Test ===== ");
			uiManager.inputForm.collider2D.enabled = false;
			flagManager.SetArchiveReleasedFlag(2);
			uiManager.ReleaseArchiveAction(2);
		}
	}

	public IEnumerator StageClear () {
		if(!uiManager.fadeAnime.gameObject.activeSelf){
			uiManager.fadeAnime.gameObject.SetActive(true);
		}
		// Hides the dialogue and every active button before the clear button coroutine runs, so
		// nothing else can be pressed.
		if(btnManager.words.activeSelf){
			btnManager.words.SetActive(false);
		}
		for(int i=0; i < btnManager.btn.Length; i++){
			if(btnManager.btn[i].activeSelf){
				btnManager.btn[i].SetActive(false);
			}
		}
		StartCoroutine(uiManager.EnableClearBtn());
		yield return null;
	}

	private IEnumerator FadeEffect () {
		// Input is blocked for the whole fade and only freed in the fade-out callback, about 1.8
		// seconds later.
		btnManager.EnableDefence();
		if(!uiManager.fadeAnime.gameObject.activeSelf){
			uiManager.fadeAnime.gameObject.SetActive(true);
		}
		StartCoroutine(uiManager.GoAlpha255(uiManager.fadeAnime, 0.3f, () => {}));
		yield return new WaitForSeconds(1.2f);
		StartCoroutine(uiManager.GoAlpha0(uiManager.fadeAnime, 0.6f, () => {
			btnManager.DisableDefece();
		}));
	}

	public void TouchAction(Transform _hit){
		if(_hit.name.Contains("Character_")){
			SetCharactorsSerif(_hit);
		}else if(_hit.name == "ItemHanger1"){
			HangerSerif();
		}else if(_hit.name == "ItemWasher"){
			WasherSerif();
		}else if(_hit.name == "ItemPicture"){
			ItemPictureSerif();
		}else if(_hit.name == "ItemPen"){
			ItemPenSerif();
		}else if(_hit.name.Contains("TenkeyBtn")){
			OperateTenkey(_hit);
		}else if(_hit.name == "GetPicture"){
			GetPicture(_hit);
		}else if(_hit.name == "Item0"){
			GetPen();
		}else if(_hit.name == "BgWather"){
			GetWasher(_hit);
		}else if(_hit.name == "BgKitchinWater"){
			SinkAction(_hit);
		}else if(_hit.name == "Item3"){
			GetHanger();
		}else if(_hit.name == "ItemHanger0"){
			TransformHanger();
		}
	}

	/// <summary>
	/// Chooses the step by state: no pool yet means start the water, a pool without detergent means
	/// try the detergent, and a pool with detergent means try the bubbles.
	/// </summary>
	private void SinkAction(Transform _hit){
		print("moveCheck ===== " + 0);
		if(isPool && !isUseWasher){
			UseWasher();
		}else if(isPool && isUseWasher){
			print("moveCheck ===== " + 1);
			CreateBubble(_hit);
		}else{
			PoolingWater();
		}
	}

	private void PoolingWater(){
		// Returns early so repeated touches do not restart the sound and animation.
		if(isWaterFlow){return;}
		AudioController.Play("outlet_water_se");
		waterFlowAnime.Play("KitchinWaterFlow");
		StartCoroutine(uiManager.GoAlpha_tk2d_255(waterFlow, 0.3f, () => {}));
		isWaterFlow = true;
	}

	private IEnumerator PoolWaterWithMoveRoom(){
		if(!isWaterFlow){yield break;}
		if(isPool){yield break;}
		// Counts from 0 once the water flows: the first four moves only raise the count to 4, and
		// the fifth move fills the pool.
		if(moveRoomCount <= 3){
			moveRoomCount++;
			yield break;
		}
		isPool = true;
		AudioController.Stop("outlet_water_se");
		StartCoroutine(uiManager.GoAlpha_tk2d_255(poolWater, 0.8f, () => {}));
		// Waits for the pool fade to mostly finish before fading out the running water and
		// stopping its animation.
		yield return new WaitForSeconds(1f);
		StartCoroutine(uiManager.GoAlpha_tk2d_0(waterFlow, 0.5f, () => {
			waterFlowAnime.Stop();
		}));
	}

	private void GetWasher(Transform _hit){
		MyException.SetActive(_hit, false);
		itemManager.ItemGet(2);
		btnManager.GimmicItemAction("senzai");
	}

	private void UseWasher(){
		// Without the detergent item the player gets a hint line instead, and the sink stays in
		// the pool state.
		if(itemManager.UseItemCheck("senzai", false)){
			itemManager.UseItemViewDisable("senzai");
			isUseWasher = true;
		}else{
			serifManager.EnableUpSerif("輪っかに出来る物はなかったかな","takahiro");
		}
	}

	private void GetHanger(){
		btnManager.GimmicItemAction("hanger_up_0");
	}

	private void TransformHanger(){
		itemManager.UseItemViewDisable("hanger_up_0");
		// Swaps the hanger views: the old one is hidden, item 4 is added and hanger_up_1 is shown,
		// which is the item CreateBubble checks for.
		itemManager.ItemGet2(4);
		btnManager.GimmicItemAction("hanger_up_1");
	}

	private void CreateBubble(Transform _hit){
		print("moveCheck ===== " + 2);
		if(itemManager.UseItemCheck("hanger_up_1", false)){
			print("moveCheck ===== " + 3);
			EnableBubble(_hit);
		}else{
			MemorialBubbleSerif();
		}
	}

	private void EnableBubble(Transform _hit){
		print("moveCheck ===== " + 4);
		// The sink collider stays off until FadeInBubble turns it back on, so the effect cannot be
		// started twice at once.
		_hit.collider.enabled = false;

		for(int i=0; i < bubble.Length; i++){
			bubble[i].renderer.enabled = true;
			bubble[i].animation.Play("BubbleAnime" + animeName[i]);
		}
		StartCoroutine(FadeInBubble(_hit));
		StartCoroutine("BubbleCrash");
	}

	private IEnumerator BubbleCrash(){
		// Hides the bubbles in the order 1, 2, 0, 3 at 2, 3, 4 and 5 seconds.
		yield return new WaitForSeconds(2f);
		bubble[1].color = new Color(1,1,1,0);
		bubble[1].renderer.enabled = false;
		yield return new WaitForSeconds(1f);
		bubble[2].color = new Color(1,1,1,0);
		bubble[2].renderer.enabled = false;
		yield return new WaitForSeconds(1f);
		bubble[0].color = new Color(1,1,1,0);
		bubble[0].renderer.enabled = false;
		yield return new WaitForSeconds(1f);
		bubble[3].color = new Color(1,1,1,0);
		bubble[3].renderer.enabled = false;
	}

	private IEnumerator FadeInBubble(Transform _hit){
		for(int i=0; i < bubble.Length; i++){
			StartCoroutine(uiManager.GoAlpha_tk2d_255(bubble[i], 0.5f, () => {}));
		}
		// Six seconds is past the last bubble hide at 5 seconds, so the sink only works again
		// after every bubble is gone.
		yield return new WaitForSeconds(6f);
		_hit.collider.enabled = true;
	}

	private void BubbleEnableControler(){
		// Bubble renderers only show in view state 2; room moves call this to hide them elsewhere.
		if(btnManager.stateNo == 2){
			ShowBubble();
		}else{
			HideBubble();
		}
	}
	
	private void ShowBubble(){
		for(int i=0; i < bubble.Length; i++){
			bubble[i].renderer.enabled = true;
		}
	}
	
	private void HideBubble(){
		for(int i=0; i < bubble.Length; i++){
			bubble[i].renderer.enabled = false;
		}
	}

	private void OperateTenkey(Transform _hit){
		// Drops the 9-character button prefix, so "TenkeyBtn2" gives index 2.
		int no = int.Parse(_hit.name.Substring(9));
		tapCount[no]++;
		// Wraps at 4, so tapping one button four times brings it back to its first color.
		if(tapCount[no] == 4){
			tapCount[no] = 0;
		}
		tenkeyAlphabet[no].SetSprite("tenkey_" + colorPlate[tapCount[no]]);
		AnswerChecker();
	}

	private void AnswerChecker(){
		// Checked after every tap; SequenceEqual needs the four counts in the same order as
		// answer.
		if(answer.SequenceEqual(tapCount)){
			Match();
		}
	}

	private void Match(){
		AudioController.Play("open_box_se");
		tenkey.collider.enabled = false;
		oneRoomBox.collider.enabled = true;
		serifManager.OpenTenkeySerif();
		// Turns off the lock buttons after a match, so the counts can no longer change.
		DisableTenkeyBtnCollider();
	}

	private void DisableTenkeyBtnCollider(){
		for(int i=0; i < tenkeyBtn.Length; i++){
			tenkeyBtn[i].collider.enabled = false;
		}
	}

	private void GetPicture(Transform _hit){
		MyException.SetActive(_hit, false);
		itemManager.ItemGet(1);
		btnManager.GimmicItemAction("photo_st4");
		isGetPicture = true;
	}

	private void GetPen(){
		btnManager.GimmicItemAction("pen");
		isGetPen = true;
	}

	public void TouchAction2D(Transform _2Dhit){
		if(_2Dhit.name == "WordsAdbance" && isKaedeConversation){
			KaedeConversation();
		}else if(_2Dhit.name == "WordsAdbance" && clearTalking){
			ClearSerif();
		}else if(_2Dhit.name == "WordsClose" && clearFlag){
			StartCoroutine("StageClear");
		}else if(_2Dhit.name == "BtnLeft" || _2Dhit.name == "BtnRight"){
			BubbleEnableControler();
			StartCoroutine("PoolWaterWithMoveRoom");
			WhereToFlasn();
		}else if(_2Dhit.name == "BtnRight" || _2Dhit.name == "BtnLeft"){
			WhereToFlasn();
		}
	}

	private void WhereToFlasn(){
		// Fires once: the light flashes the first time view state 5 is reached, and the flag stops
		// it after that.
		if(isFlashed){return;}
		if(btnManager.stateNo == 5){
			uiManager.FlashInformationLight(uiManager.informationLight);
			isFlashed = true;
		}
	}

	private void SetCharactorsSerif(Transform _hit){
		// No new line starts while the conversation flag is set or a text window is open.
		if(flagManager.Flag["会話"] || serifManager.isActiveTextWindow){return;}
		// The picture is checked before the pen, so if both are held, the picture is used first
		// and starts the clear dialogue; the character collider is then disabled.
		if(isGetPicture && itemManager.UseItemCheck("photo_st4", false)){
			itemManager.UseItemViewDisable("photo_st4");
			kaede.SetFace("smile_0");
			ClearSerif();
			_hit.collider.enabled = false;
		}else if(isGetPen && itemManager.UseItemCheck("pen", false)){
			itemManager.UseItemViewDisable("pen");
			flagManager.SetLoveItemHandedFlag(3);
			kaede.SetFace("smile_0");
			serifManager.EnableUpSerif(serifManager.Serif["好感度Upセリフ"],"kaede");
		}else{
			RandomSerif();
		}
	}

	private void RandomSerif(){
		// Gives 0, 1 or 2; if it equals the last pick the method calls itself again, so with the
		// last pick 1 only 0 or 2 are shown.
		int no = Random.Range(0, 3);
		if(preRandomNo == no){RandomSerif(); return;}
		preRandomNo = no;
		RandomNoByFace(no);
		serifManager.EnableUpSerif(serifManager.Serif["楓ランダム_" + no], "kaede");
	}

	private void SetRecollectionText(){
		isSetRecollectionText = true;
		uiManager.SetRecollectionText(serifManager.Serif["回想"]);
	}

	/// <summary>
	/// Gives each random line its face; other values leave the face unchanged.
	/// </summary>
	private void RandomNoByFace(int _no){
		if(_no == 0){
			kaede.SetFace("smile_0");
		}else if(_no == 1){
			kaede.SetFace("kyouki_1");
		}else if(_no == 2){
			kaede.SetFace("kyouki_ase");
		}
	}

	private void ClearSerif(){
		// The line for the current count is shown before the count is checked, so count 0 shows
		// the first clear line and count 1 the second.
		serifManager.EnableUpSerif(serifManager.Serif["クリアSerif" + clearSerifCount], "kaede");
		if(clearSerifCount == 0){
			// The first call sets clearTalking and shows the advance button, so the next advance
			// tap calls this again with count 1.
			clearTalking = true;
			serifManager.EnableSerif("solo", string.Empty);
			serifManager.SetNamePlate("kaede");
			serifManager.EnabledAdbanceBtn();
		}else if(clearSerifCount == 1){
			// The second call removes the advance button and sets clearFlag, so the close button
			// then starts StageClear.
			serifManager.DisabledAdbanceBtn();
			clearFlag = true;
		}
		clearSerifCount++;
	}

	private void KaedeConversation(){
		serifManager.SetText(serifManager.Serif["楓会話0_" + kaedeConversationCount]);
		if(kaedeConversationCount == 0){
			serifManager.EnableSerif("solo", string.Empty);
			serifManager.EnabledAdbanceBtn();
			isKaedeConversation = true;
		}else if(kaedeConversationCount == 1){
			kaede.SetFace("smile_0");
			serifManager.HideNamePlate();
		}else if(kaedeConversationCount == 2){
			serifManager.SetNamePlate("takahiro");
			serifManager.DisabledAdbanceBtn();
			isKaedeConversation = false;
			flagManager.Flag["楓会話終了"] = true;
			// Returns before the increment, so the count stays at 2 and the conversation flag
			// marks it done.
			return;
		}
		kaedeConversationCount++;
	}

	private void ItemPictureSerif(){
		serifManager.EnableUpSerif(serifManager.Serif["写真3"],"takahiro");
	}

	private void HowToSerif(){
		serifManager.EnableUpSerif(serifManager.Serif["どうしたら"],"takahiro");
	}

	private void UpLovePointSerif(){
		serifManager.EnableUpSerif(serifManager.Serif["好感度Upセリフ"],"takahiro");
	}

	private void OutletPatternSerof(){
		serifManager.EnableUpSerif(serifManager.Serif["変な模様が"],"takahiro");
	}

	private void MemorialBubbleSerif(){
		serifManager.EnableUpSerif(serifManager.Serif["シャボン玉"],"takahiro");
	}

	private void WasherSerif(){
		serifManager.EnableUpSerif(serifManager.Serif["洗剤だ"],"takahiro");
	}

	private void HangerSerif(){
		serifManager.EnableUpSerif(serifManager.Serif["歪んだハンガー"],"takahiro");
	}

	private void ItemPenSerif(){
		serifManager.EnableUpSerif(serifManager.Serif["ペンだ"],"takahiro");
	}
}
