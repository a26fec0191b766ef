/*
 * Plays the ED, AnotherEnd, Archive, Title and st1 scenes through Game.Play with scripted taps,
 * then checks the printed trace. The checks cover ending lines, share, review and mail links,
 * server log lines, sound, item bar scrolling, the stage menu's extras and toolbar placement.
 * Adjacent trace lines are matched as one string joined by newlines, so most assertions pin order
 * as well as text. Saved progress is passed as key=value strings, which are written with
 * PlayerPrefs before the scene starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using Xunit;

// the endings ED and AnotherEnd, sharing and the game's server, sound, the toolbars and the stage menu's extras
public class EndingsAndServicesTests
{
	[Fact]
	public void EndingShowsEachLineAndPictureThenFinAndTheReviewPopUp()
	{
		// The two saved values give the review and LINE addresses that the ending's buttons open;
		// BtnLine and BtnReview are tapped after the scripted ending input.
		string o = Game.Play("ED", Game.Data("ed") + "BtnLine\nBtnReview", "reviewurl=https://store.example/yandere", "lineurl=https://get.example/yandere");
		Assert.Contains("shown EndingPicture ed_img1\nlabel EndingText: 危機一髪のところでアリス達は", o);
		Assert.Contains("sound CloseBtnSound\nshown EndingPicture ed_img6\nlabel EndingText: 元の世界に帰ってきたアリスは", o);
		Assert.Contains("label EndingText: 家に戻る二人の上には、 大きな虹がかかっていました。\nshown Fin\nshown ReviewPopUp", o);
		// The LINE link ends with the saved lineurl, percent-encoded, after an encoded separator
		// and behind the line.me message prefix.
		Assert.Matches(@"> BtnLine\nsound btn\nurl http://line.me/R/msg/text/\?\S+%E2%86%92https%3A%2F%2Fget.example%2Fyandere\n", o);
		Assert.Contains("url https://store.example/yandere\nhidden ReviewPopUp", o);
		Assert.Contains("prefs ReviewFin=Fin", o);
		string report = Game.Play("ED", Game.Data("ed") + "BtnReport");
		Assert.Contains("url mailto:support@studio.example?subject=%E8%84%B1%E5%87%BA", report);
		Assert.Contains("hidden ReviewPopUp", report);
	}

	// the Archive's home button and ED's buttons under "Btns"
	[Fact]
	public void ArchiveAndEndingLeadBackToTheTitle()
	{
		Assert.Contains("> BtnHome\nsound moveBtn\nscene Title", Game.Play("Archive", "BtnHome"));
		// Closing the pop-up, tweeting, reopening it and going home checks each of ED's buttons in
		// one run; reopening also moves the Btns group to (0, 200).
		string o = Game.Play("ED", Game.Data("ed") + "BtnReviewClose\nBtnTweet\nBtnReviewOpen\nBtnHome");
		Assert.Contains("> BtnTweet\nsound btn\nurl https://twitter.com/intent/tweet?&text=Yandere+com+1+point+0", o);
		Assert.Contains("> BtnReviewOpen\nshown ReviewPopUp\nmoved Btns 0 200", o);
		Assert.Contains("> BtnHome\nscene Title", o);
	}

	[Fact]
	public void ItemBarScrolledDuringATalkGoesBackWhenTheTalkEnds()
	{
		string o = Game.Play("st1", "RightArrow\n" + string.Join("\n", Game.Data("st1").Split('\n')[1..8]));
		Assert.Contains("> RightArrow\nmoved ItemBox 140 0", o);
		Assert.Contains("> WordsClose\nsound item_off\nmoved ItemBox 230 0", o);
	}

	// SoundManager: AnotherEnd's holds the "Btn" sound and comes along to the title, whose own one destroys itself
	[Fact]
	public void AnotherEndTellsItsLinesThenGoesHomeWithTheSoundManagersButton()
	{
		// The first BtnHome comes before the home button is shown and must do nothing. After wait
		// 10 the lines are done, and the second tap goes to the title.
		string o = Game.Play("AnotherEnd", "BtnHome\nwait 10\nBtnHome");
		Assert.Contains("scene AnotherEnd\nshown Logo\nshown Alice\nlabel WordsText: 人々にまつり上げられ", o);
		Assert.Single(Regex.Matches(o, "sound Btn\n"));	// not before the button has come
		Assert.Contains("label WordsText: そしてアリスも 不思議の国と共に いつまでも・・・\nshown BtnHome\n> BtnHome\nsound Btn\nscene Title", o);
		Assert.Contains("server clear stage 2", o);
		Assert.Contains("prefs PlayName=Third", o);
		Assert.Single(Engine.Objects, go => go.GetComponent<SoundManager>() != null);
	}

	[Fact]
	public void ShareButtonsOpenTheServersMessage()
	{
		string o = Game.Play("Title", "ShareTwitter\nShareLine\nShare\nSharePicture");
		Assert.Contains("url https://twitter.com/intent/tweet?&text=Yandere+com+0", o);
		Assert.Contains("url http://line.me/R/msg/text/?Yandere+com+0", o);
		Assert.Contains("> Share\nshare Yandere com 0 picture screenshot.png", o);
		Assert.Contains("share Yandere com 2 picture screenshot.png", o);
		string menu = Game.Play("st1", "BtnMenu\nBtnTwitter\nBtnLine\nBtnReport\nBtnReview", "reviewurl=https://store.example/yandere");
		Assert.Contains("url https://twitter.com/intent/tweet?&text=Yandere+com+1+point+0", menu);
		Assert.Contains("url http://line.me/R/msg/text/?%E3%80%8E", menu);
		Assert.Contains("url mailto:support@studio.example?subject=", menu);
		Assert.Contains("url https://store.example/yandere", menu);
		Assert.Contains("prefs ReviewFin=Fin", menu);
	}

	[Fact]
	public void ShareWhenTheServerAnswersWithAnErrorLogsItAndOpensNothing()
	{
		List<string> logs = new List<string>();
		Action<string, string> said = (kind, text) => { if (kind == "log") logs.Add(text); };
		// Both share requests are expected to fail against port 1 on the local host; the handler
		// keeps only "log" lines.
		Environment.SetEnvironmentVariable("YANDERE_SERVER", "127.0.0.1:1");
		Engine.Said += said;
		string o;
		try { o = Game.Play("Title", "ShareTwitter\nShare"); }
		finally { Engine.Said -= said; Environment.SetEnvironmentVariable("YANDERE_SERVER", null); }
		Assert.DoesNotContain("url", o);
		Assert.DoesNotContain("share", o);
		Assert.Equal(2, logs.Count(l => l.Contains("127.0.0.1:1")));
	}

	// the challenge is logged on the first visit only, the clear on each clear
	[Fact]
	public void StageLogsItsChallengeAndItsClearToTheServer()
	{
		// Swapping btn_next for btn_retry makes the clear reload st1 instead of moving on.
		string o = Game.Play("st1", Game.Data("st1").Replace("btn_next", "btn_retry"));
		Assert.Contains("> btn_retry\nsound StageClear\nscene st1", o);
		Assert.Contains("server challenge stage 1\nserver clear stage 1\nprefs", o);
	}

	[Fact]
	public void StageMenuExtrasShowTheHintTheItemBarAndTheTv()
	{
		string o = Game.Play("st1", Game.Data("menu"));
		Assert.Contains("shown hint page of stage 1\n> BtnHintClose\nsound moveBtn\nhidden hint page", o);
		Assert.Contains("> LeftArrow\n> RightArrow\nmoved ItemBox 140 0\n> RightArrow\nmoved ItemBox 50 0\n> LeftArrow\nmoved ItemBox 140 0", o);
		// Each TV icon is shown with a digit; the two captured digits must differ, and the second
		// one picks the link that AppIcon1 opens.
		Match icon = Regex.Match(o, @"> TvSwitch\nshown TvLight0\nshown TvLight1\nshown AppIcon0 tvicon(\d)\nshown AppIcon1 tvicon(\d)\n");
		Assert.True(icon.Success);
		Assert.NotEqual(icon.Groups[1].Value, icon.Groups[2].Value);
		Assert.Contains("> AppIcon1\nshown AskWindow\n> GoToLink\nurl https://apps.example/yandere/app" + icon.Groups[2].Value + "\nhidden AskWindow", o);
		Assert.Contains("> NoThank\nhidden AskWindow\n> TvSwitch\nhidden TvLight0\nhidden TvLight1\nhidden AppIcon0\nhidden AppIcon1", o);
	}

	[Fact]
	public void ToolbarsAndBannerArePlacedWhenAStageStarts()
	{
		// An empty script still feeds one empty line, since splitting "" gives one element. The
		// footer sits at half of the 640-wide screen at the bottom, the top toolbar at the 960
		// top, and the banner 50 below it.
		Game.Play("st1", "");
		Vector3 footer = Engine.FindAny("FooterBannerBase").transform.position;
		Assert.Equal((320f, 0f), (footer.x, footer.y));
		Assert.Equal(960f, Engine.FindAny("TopToolbar").transform.position.y);
		Assert.Equal(910f, Engine.FindAny("TopBanner").transform.position.y);
	}
}
