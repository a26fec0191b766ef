/*
 * Plays stages 2 to 5 from their data scripts through the Clear helper and checks their puzzles,
 * hand-overs and saved archive and love-item marks. It also plays a dirty-photo variant of stage
 * 5, closes stacked close-ups, and enters wrong codes that must leave the locks shut.
 */
using Xunit;

// stages 2 to 5 played from start to clear, with their love items and archives
public class Stages2To5Tests
{
	/// <summary>
	/// Plays the stage's whole script with optional saved key=value progress. It fails unless
	/// ClearStage&lt;n&gt;=Clear is saved and no "Exception" or "no object" text appears, then
	/// returns the trace for further checks.
	/// </summary>
	static string Clear(int stage, params string[] saved)
	{
		string o = Game.Play("st" + stage, Game.Data("st" + stage), saved);
		Assert.Contains("prefs ClearStage" + stage + "=Clear", o);
		Assert.DoesNotContain("Exception", o);
		Assert.DoesNotContain("no object", o);
		return o;
	}

	[Fact]
	public void Stage2ReleasesTheArchiveOpensTheStorageAndHandsTheStoneAndThePhoto()
	{
		string o = Clear(2);
		Assert.Contains("label HintText: アーカイブ0のパスワードを入力してください", o);
		Assert.Contains("> LaterSerif0\n[takahiro] 今は読んでる場合じゃないな", o);
		Assert.Contains("[takahiro] 開いたみたいだ", o);
		Assert.Contains("item got photo_st2", o);
		Assert.Contains("item used Item_stone", o);
		Assert.Contains("[kaede] 2枚目クリアだねー！", o);
		Assert.Contains("prefs archiveState0=released", o);
		Assert.Contains("prefs loveItem1=handed", o);
		Assert.Contains("scene st3", o);
		// a later visit: the stone has been handed, it is no longer there
		Assert.DoesNotContain("item got Item_stone", Clear(2, "loveItem1=handed"));
	}

	[Fact]
	public void Stage3KaedeWithNothingThenOfficeOpensTheShelf()
	{
		string o = Clear(3);
		// The match is anchored at the start. The first taps are Kanade's gimmick and Kaede, whose
		// single line may be followed by one face change before the talk closes.
		Assert.Matches(@"^scene st3\n> Gimmic_UpKanade\nsound item_on\n> Character_Kaede\n\[kaede\] [^\n]+\n(face [^\n]+\n)?> WordsClose", o);
		Assert.Contains("> TenkeyBtn5\n[takahiro] 開いたみたいだ", o);
		Assert.Contains("item used Item_flower", o);
		Assert.Contains("item used photo_st3", o);
		Assert.Contains("prefs archiveState1=released", o);
		Assert.Contains("prefs loveItem2=handed", o);
		Assert.Contains("scene st4", o);
	}

	[Fact]
	public void Stage4BubblesShowTheColoursAndTheBoxOpens()
	{
		string o = Clear(4);
		Assert.Contains("> BtnRight\nsound move_se\nshown InformationLight\nhidden InformationLight\n", o);	// the light flashes in room 5
		Assert.Contains("shown PoolWater\n> BtnRight\nsound move_se\n> BgKitchinWater\n[takahiro] 輪っかに出来る物はなかったかな", o);
		Assert.Contains("item used senzai", o);
		Assert.Contains("hidden BubbleBlue\nhidden BubbleYellow\nhidden BubbleGreen\nhidden BubbleRed", o);
		Assert.Contains("sound open_box_se", o);
		Assert.Contains("item used pen", o);
		Assert.Contains("item used photo_st4", o);
		Assert.Contains("prefs archiveState2=released", o);
		Assert.Contains("prefs loveItem3=handed", o);
		Assert.Contains("scene st5", o);
	}

	[Fact]
	public void Stage5PhotoCleanedOrHandedDirty()
	{
		string o = Clear(5);
		Assert.Contains("shown MirrorMark0", o);
		Assert.Contains("> MirrorSerif\n[takahiro] 何か浮かび上がってきた", o);
		Assert.Contains("> TenkeyOk\n[takahiro] 開いたみたいだ", o);
		Assert.Contains("sound towel_se", o);
		Assert.Contains("item used photo_st5_2", o);
		Assert.Contains("prefs loveItem4=handed", o);
		Assert.Contains("shown JointPicture photo_st5_2", o);
		Assert.Contains("prefs archiveState3=released", o);

		// Keeps everything before the "# the photo cleaned" marker and appends taps that hand over
		// the uncleaned photo and clear the stage.
		string dirty = Game.Data("st5").Split("# the photo cleaned")[0]
			+ "BtnClose2\nBtnClose\nBtnLeft\nGimmic_UpKanade\nUseItem1\nCharacter_Kaede\nWordsAdbance\nWordsClose\nCloseBigBannerBtn\nClearBtn";
		o = Game.Play("st5", dirty);
		Assert.Contains("item used photo_st5\n", o);
		Assert.Contains("shown JointPicture photo_st5\n", o);
		Assert.Contains("prefs ClearStage5=Clear", o);
		// The dirty photo still clears the stage but saves no love item.
		Assert.DoesNotContain("loveItem4", o);
	}

	[Fact]
	public void ClosingTheTopOfThreeCloseUpsShowsTheOneBelow()
	{
		// The tenkey close-up is opened three times. One close leaves another below it, so
		// TenkeyBtn0 is reached with no miss.
		string o = Game.Play("st2", "BtnRight\nGimmic_Tenkey\nGimmic_Tenkey\nGimmic_Tenkey\nBtnClose\nTenkeyBtn0");
		Assert.Contains("> BtnClose\nsound item_off\n> TenkeyBtn0\nserver", o);
		// one more than it remembers: the closes still lead back to the room
		o = Game.Play("st2", "BtnRight\nGimmic_Tenkey\nGimmic_Tenkey\nGimmic_Tenkey\nGimmic_Tenkey\nBtnClose\nBtnClose\nBtnClose\nBtnLeft");
		Assert.Contains("> BtnLeft\nsound move_se", o);
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void WrongCodesLeaveTheLocksShut()
	{
		// Enters code 0, 1, 3 on the tenkey, taps the storage cover and picture, and types a wrong
		// archive password in the menu.
		string o = Game.Play("st2", "BtnRight\nGimmic_Tenkey\nTenkeyBtn0\nTenkeyBtn1\nTenkeyBtn3\nBtnClose\nHiddenStorageCover\nGetPicture"
			+ "\nBtnMenu\nFolder0\ntype 7月2日\nSubmitPassWordBtn");
		Assert.DoesNotContain("開いたみたいだ", o);
		Assert.DoesNotContain("item got", o);
		Assert.Contains("> SubmitPassWordBtn\n[takahiro] 違うみたいだ", o);
		Assert.DoesNotContain("archiveState", o);

		// Stage 5's tenkey gets only 0 before OK.
		o = Game.Play("st5", "BtnRight\nGimmic_Tenkey\nTenkeyBtn0\nTenkeyOk\nBtnClose\nGimmic_KitchinShelf");
		Assert.DoesNotContain("開いたみたいだ", o);
		Assert.Contains("> Gimmic_KitchinShelf\nmissed Gimmic_KitchinShelf: nothing there", o);	// the shelf stays shut
	}
}
