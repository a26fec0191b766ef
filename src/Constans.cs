/*
 * Collects the constants the game shares: scene names to load, names of buttons and of objects in
 * rooms, the first love item number, and one room index. The room index lives in a static field
 * behind a setter and a getter. Any script can read what another wrote, and the value lasts across
 * scene loads until the app ends.
 */
using UnityEngine;
using System.Collections;

// 定数まとめ
public static class Constans {

	// 今いる部屋 (0～6)
	// 0,1 リビング 2 キッチン 3 風呂 4 トイレ 5 自室 6 寝室
	public static class Stage {
		/// <summary>
		/// Not saved anywhere; it starts at 0, the living room, on every launch.
		/// </summary>
		static int stageState;

		public static void SetStageState(int _state){
			stageState = _state;
		}

		public static int GetStageState(){
			return stageState;
		}
	}
}

// 好感度アイテムの番号 ("loveItem"+番号)。st2～st9 は 1～8 を直接渡している
public static class LoveCount {
	/// <summary>
	/// Matches index 0 of FlagManager's loveItem keys, so st1's item is stored as loveItem0.
	/// </summary>
	public const int st1 = 0;
}

// シーン名
public static class Scenes {
	public const string TITLE		= "Title";
	public const string OP			= "Op";			// コメントは"OP"だが読み込むシーンは"Op"
	public const string STAGESELECT	= "StageSelect";
	public const string BADEND		= "BadEnd";
	public const string ARCHIVE		= "Archive";
	public const string TRUEEND		= "TrueEnd";
	public const string ED			= "ED";
}

// 3Dボタン名
public static class Btns {
	public const string BTN_HOME	= "btn_home";
	public const string BTN_SELECT	= "btn_select";
}

// 2Dボタン名
public static class Btns2D {
	public const string BTN_HOME				= "BtnHome";
	public const string BTN_START				= "BtnStart";
	public const string BTN_SELECT				= "BtnSelect";
	public const string BTN_HINT				= "BtnHint";
	public const string BTN_ARROW_LEFT			= "LeftArrow";
	public const string BTN_ARROW_RIGHT			= "RightArrow";
	public const string CLEAR_BTN				= "ClearBtn";
	public const string SUBMIT_PASSWORD_BTN		= "SubmitPassWordBtn";
	public const string CLOSE_INPUT_WINDOW_BTN	= "CloseInputWindowBtn";
}

// 部屋の中の調べられる物の名前
public static class UI_Num {
	public const string UP_PICTURE_GIRL		= "UpPicture_Girl";
	public const string UP_PICTURE_SCENERY	= "UpPicture_Scenery";
	public const string UP_PICTURE_TOILET	= "ToiletPicture";
	public const string UP_PICTURE_BEDROOM	= "BedRoomPicture";
	public const string BG_LIVING_FLOWER	= "BgLivingFlower";
	public const string BG_ONEROOM_FLOWER	= "BgOneRoomFlower";
	public const string BG_BEDROOM_FLOWER	= "BgBedRoomFlower";
	public const string UNWANT_WATER		= "UnWantWater";
	public const string BTN_VALVE			= "ShowerSwitch";
	public const string DUST				= "Dust";
}
