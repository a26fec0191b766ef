/*
 * Runs the item box for a stage scene. ItemGet turns a number into an item name using the table
 * row for the stage parsed from the loaded level name, hides the matching Item object in the scene
 * and appends the name. UseItem works on slot positions, which are indexes into that same list.
 * Every change ends in RefreshItemBox, which redraws the slots from the list and the current
 * selection; isProtect blocks slot taps while it is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//
// アイテムボックス
// ItemGet(番号) で今のステージの表の番号のアイテムが入る。
// UseItem(スロット) で選択、選択中をもう一度押すとアップ表示。
// UseItemCheck(名前) は「選択中のアイテムがそれか」。
//
public class ItemManager : Singleton<ItemManager> {

	// ステージ番号 → アイテム番号順の名前 (""は欠番)
	static readonly Dictionary<int, string[]> itemTable = new Dictionary<int, string[]>() {
		{ 1,  new string[] { "totte_up", "photo_st1" } },
		{ 2,  new string[] { "Item_stone", "photo_st2" } },
		{ 3,  new string[] { "Item_flower", "photo_st3" } },
		{ 4,  new string[] { "pen", "photo_st4", "senzai", "hanger_up_0", "hanger_up_1" } },
		{ 5,  new string[] { "", "photo_st5", "towel_up", "photo_st5_2" } },
		{ 6,  new string[] { "apple", "photo_st6", "milk_up", "sustrawberry", "mixer", "mixer1", "mixer2" } },
		{ 7,  new string[] { "bear", "photo_st7", "driver", "key" } },
		{ 8,  new string[] { "ring", "photo_st8", "towel_1", "towel_2", "towel_3", "towel_4" } },
		{ 9,  new string[] { "clock", "photo_st9", "memo_bglay", "", "memo_white" } },
		{ 10, new string[] { "memo", "chaincutter", "spray", "nikkibook", "letter" } },
	};

	const int SlotCount = 10;		// "UseItem0"～"UseItem9"

	/// <summary>
	/// Order is slot order: slot i shows items[i], so removing an item shifts every later item one
	/// slot to the left.
	/// </summary>
	public List<string> items = new List<string>();		// ボックスの中身(取った順)
	public string selectedItemName = string.Empty;		// 選択中
	public string usedItemName = string.Empty;			// 最後に UseItemCheck が通ったアイテム

	bool isProtect;		// 会話中などはアイテムバーを触れなくする
	tk2dSprite[] slots = new tk2dSprite[SlotCount];
	Transform itemBox;		// アイテムバー
	Vector3 itemBoxPos;		// ステージ開始時のアイテムバーの位置

	void Start(){
		GameObject box = GameObject.Find("ItemBox");
		if(box != null){
			itemBox = box.transform;
			itemBoxPos = itemBox.localPosition;
		}
		RefreshItemBox();
	}

	// ===== 取得 =====
	public void ItemGet(int _no){
		string itemName = ItemName(_no);
		if(itemName == string.Empty){
			Debug.LogWarning("ItemGet: no item " + _no + " in " + Application.loadedLevelName);
			return;
		}

		// 場面に置いてあるアイテムを消す
		GameObject sceneItem = GameObject.Find("Item" + _no.ToString());
		// In st8, ItemGet(0) adds ring and hides the scene's Item0, the object Build_st8 keeps as
		// bgRing.
		if(sceneItem != null) sceneItem.SetActive(false);

		// Getting the same item twice still hides the scene object, but the list keeps a single
		// entry.
		if(!items.Contains(itemName)) items.Add(itemName);
		RefreshItemBox();
	}

	// アイテムの変化(ハンガー→輪っか)。取得と同じ
	public void ItemGet2(int _no){
		ItemGet(_no);
	}

	// ===== ボックス操作 =====
	public void UseItem(int _slot){
		if(isProtect) return;
		if(_slot < 0 || _slot >= items.Count) return;

		string itemName = items[_slot];
		// The first tap selects an item, and a tap on the already selected item asks for its
		// close-up. Nothing here clears a selection except UseItemViewDisable.
		if(selectedItemName == itemName){
			ShowItemUp(itemName);
		}else{
			selectedItemName = itemName;
		}
		RefreshItemBox();
	}

	// 選択中をもう一度押した → アップ表示 ("GimmicItem"の子"Item_"+名前があるときだけ)
	void ShowItemUp(string _name){
		BtnManager btnManager = BtnManager.Instance;
		if(btnManager == null) return;

		// mixer1 and mixer2 share the mixer close-up, but GimmicItemAction still receives the
		// original name.
		string upName = (_name == "mixer1" || _name == "mixer2") ? "mixer" : _name;
		if(btnManager.gimmicItemUpFlg && btnManager.gimmicItemUpName == upName) return;

		GameObject gimmicItem = GameObject.Find("GimmicItem");
		if(gimmicItem == null || gimmicItem.transform.Find("Item_" + upName) == null) return;

		btnManager.GimmicItemAction(_name);
	}

	// アイテムのアップを閉じた
	public void BtnClose2Push(string _name){
		RefreshItemBox();
	}

	// ===== 使用 =====
	// 選択中のアイテムが_nameか。第2引数は呼び出し側が常に false か省略(判定には使わない)
	public bool UseItemCheck(string _name, bool _b = true){
		if(selectedItemName != _name || !items.Contains(_name)) return false;
		usedItemName = _name;
		return true;
	}

	// 使い切った: 選択していなくてもボックスから消す
	public void UseItemViewDisable(string _name){
		items.Remove(_name);
		if(selectedItemName == _name) selectedItemName = string.Empty;
		RefreshItemBox();
	}

	public bool CheckHaveItem(string _name){
		return items.Contains(_name);
	}

	// ===== 会話中のロック =====
	public void EnableItemBoxProtect(){
		isProtect = true;
	}

	// アイテムバーを元に戻す(Defalt位置へ)
	public void DisableItemBoxProtect(){
		isProtect = false;
		if(itemBox != null) itemBox.localPosition = itemBoxPos;
		RefreshItemBox();
	}

	// ===== 表示 =====
	string ItemName(int _no){
		string level = Application.loadedLevelName;
		int stage;
		// st8 gives 8 and st10 gives 10. Title, or any name not starting with st, gives an empty
		// name, so ItemGet does nothing outside stages.
		if(level.Length < 3 || level.Substring(0, 2) != "st" || !int.TryParse(level.Substring(2), out stage)) return string.Empty;

		string[] table;
		if(!itemTable.TryGetValue(stage, out table) || _no < 0 || _no >= table.Length) return string.Empty;
		return table[_no];
	}

	// スロット"UseItemN"にアイテムの絵を出す(選択中は色を変える)
	void RefreshItemBox(){
		for(int i = 0; i < SlotCount; i++){
			// Slots are found once and cached; a slot that is missing is looked up again on the
			// next refresh.
			if(slots[i] == null){
				GameObject slot = GameObject.Find("UseItem" + i.ToString());
				if(slot == null) continue;
				slots[i] = slot.GetComponent<tk2dSprite>();
				if(slots[i] == null) continue;
			}
			bool has = i < items.Count;
			if(has){
				slots[i].SetSprite(items[i]);
				Color c = slots[i].color;
				// The selected item is tinted (1, 0.6, 0.6), and alpha is kept from the current
				// color.
				slots[i].color = (items[i] == selectedItemName) ? new Color(1f, 0.6f, 0.6f, c.a) : new Color(1f, 1f, 1f, c.a);
			}
			if(slots[i].renderer != null) slots[i].renderer.enabled = has;
		}
	}
}
