/*
 * Checks the title, the opening, stage select and stage 1 by reading the log that Game.Play
 * returns. Extra arguments after the script, such as "ClearStage1=Clear", give prefs to the run,
 * which changes what stage select opens and shows.
 */
using Xunit;

// the title, the opening, stage select and stage 1
public class StartTests
{
	[Fact]
	public void Stage1PlaysToClearAndLoadsStage2()
	{
		string o = Game.Play("st1", Game.Data("st1"));
		Assert.Contains("item got totte_up", o);
		Assert.Contains("item used totte_up", o);
		Assert.Contains("item used photo_st1", o);
		Assert.Contains("[kaede] やっぱり隠すときは", o);
		Assert.Contains("prefs ClearStage1=Clear", o);
		Assert.Contains("prefs loveItem0=handed", o);
		Assert.Contains("scene st2", o);
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void OpeningTapsThroughToStage1()
	{
		string o = Game.Play("Title", "BtnStart\nOpTap\nOpTap\nOpTap\nOpTap");
		Assert.Contains("scene Op", o);
		// The first opening text and the BGM are logged before the first OpTap, so they come from
		// loading the scene.
		Assert.Contains("label OpText: 目が覚めると、見知らぬ部屋にいた\nsound OpeningBgm\n> OpTap\nlabel OpText: ドアには鍵がかかっている\n", o);
		Assert.Contains("label OpText: 聞き覚えのある声がした", o);
		Assert.Contains("scene st1", o);
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void TitleButtonsLoadTheirScenes()
	{
		Assert.Contains("scene StageSelect", Game.Play("Title", "BtnSelect"));
		Assert.Contains("scene Archive", Game.Play("Title", "BtnArchive"));
	}

	[Fact]
	public void StageMenuOpensAndLeadsHomeOrToStageSelect()
	{
		Assert.Contains("scene Title", Game.Play("st1", "BtnMenu\nMenuClose\nBtnMenu\nbtn_home"));
		Assert.Contains("scene StageSelect", Game.Play("st1", "BtnMenu\nbtn_select"));
	}

	[Fact]
	public void StageSelectOpensANextStageOnlyAfterAClear()
	{
		Assert.DoesNotContain("scene st2", Game.Play("StageSelect", "st2"));
		Assert.Contains("scene st2", Game.Play("StageSelect", "st2", "ClearStage1=Clear"));
		// An empty script only loads the scene, so the log shows just what stage select reveals
		// for these prefs.
		string shown = Game.Play("StageSelect", "", "ClearStage1=Clear", "loveItem0=handed");
		Assert.Contains("shown ClearHart1\n", shown);
		Assert.DoesNotContain("ClearHart2", shown);
		Assert.DoesNotContain("StCover2", shown);	// lifted by the clear of stage 1
		// With only stage 1 cleared, the cover of stage 3 must still be shown.
		Assert.Contains("shown StCover3\n", shown);
	}

	[Fact]
	public void KnobWithNothingSelectedAndKaedeWithoutThePhotoChangeNothing()
	{
		// The slice [..48] keeps the first 48 lines of the stage 1 script, elements 0 to 47, and
		// the run then goes on with inputs written by hand.
		string intro = string.Join("\n", Game.Data("st1").Split('\n')[..48]);
		string o = Game.Play("st1", intro + "\nBtnRight\nGetShelfNub\nBtnClose2\nBtnLeft\nBtnLeft\nSetShelfNub\nBtnRight\nGimmic_UpKanade\nCharacter_Kaede");
		Assert.DoesNotContain("item used totte_up", o);
		// Kaede must answer with one of two lines instead of taking the photo.
		Assert.Matches(@"> Character_Kaede\n\[kaede\] (そうそう|写真見つかった)", o);
		Assert.DoesNotContain("ClearStage1", o);
	}
}
