/*
 * Keeps two kinds of state: the Flag dictionary, which lives on this instance only, and progress
 * written to PlayerPrefs under a key plus a number. Every setter saves at once. Every reader
 * compares the stored string with its one expected value, so a missing key reads as not set. The
 * two checkers loop over fixed ranges and stop at the first index that is not set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//
// フラグ管理
// シーン内のフラグ(Flag)と、シーンをまたぐ進行状況(PlayerPrefs)
//   "loveItem"+番号     = "handed"   好感度アイテムを渡した (0～9, st1～st10)
//   "archiveState"+番号 = "released" アーカイブのロック解除 (0～7)
//   "archiveRead"+番号  = "read"     アーカイブを読んだ     (0～7)
//
public class FlagManager : Singleton<FlagManager> {

	const string LoveItemKey		= "loveItem";
	const string ArchiveStateKey	= "archiveState";
	const string ArchiveReadKey		= "archiveRead";
	const int LoveItemCount			= 9;	// st1～st9 の好感度アイテム (0～8)
	const int ArchiveCount			= 8;	// アーカイブ (0～7)

	// 書かれる前に読まれるものは false で用意しておく
	public Dictionary<string, bool> Flag = new Dictionary<string, bool>() {
		{ "会話", false },			// 会話中
		{ "回想", false },			// メモ(回想)を開いている
		{ "楓会話終了", false },		// st1 楓との会話が終わった
		{ "st10楓会話終了", false },	// st10 楓との会話が終わった
		{ "ノブGet", false },		// st1 ノブを取った
	};

	// ===== 好感度アイテム =====
	public void SetLoveItemHandedFlag(int _no){
		PlayerPrefs.SetString(LoveItemKey + _no.ToString(), "handed");
		PlayerPrefs.Save();
	}

	// その好感度アイテムは渡し済みか
	public bool LovePointCheckOne(int _no){
		return PlayerPrefs.GetString(LoveItemKey + _no.ToString(), string.Empty) == "handed";
	}

	// st1～st9 の好感度アイテムを全部渡したか
	public bool LovePoitChecker(){
		// Counts indexes 0 to 8 only, so loveItem9 from st10 is never checked here. With items 0
		// to 3 handed and 4 missing, the loop returns false at i = 4.
		for(int i = 0; i < LoveItemCount; i++){
			if(!LovePointCheckOne(i)) return false;
		}
		return true;
	}

	// ===== アーカイブ =====
	public void SetArchiveReleasedFlag(int _no){
		PlayerPrefs.SetString(ArchiveStateKey + _no.ToString(), "released");
		PlayerPrefs.Save();
	}

	public bool ArchiveReleasedCheckOne(int _no){
		return PlayerPrefs.GetString(ArchiveStateKey + _no.ToString(), string.Empty) == "released";
	}

	// 読んでも"archiveState"は"released"のまま(別キーに書く)
	public void SetArchiveReadFlag(int _no){
		PlayerPrefs.SetString(ArchiveReadKey + _no.ToString(), "read");
		PlayerPrefs.Save();
	}

	public bool ArchiveReadCheckOne(int _no){
		return PlayerPrefs.GetString(ArchiveReadKey + _no.ToString(), string.Empty) == "read";
	}

	// アーカイブ 0～7 を全部読んだか
	public bool ArchiveReadChecker(){
		for(int i = 0; i < ArchiveCount; i++){
			if(!ArchiveReadCheckOne(i)) return false;
		}
		return true;
	}
}
