/*
 * Plays stage 10 to its bad end and, with full saved progress, to its true end. It then checks
 * that the diary stays hidden while one archive is unread and that Archive pages open only once
 * released. Each test builds its input from the scripts in the data folder and asserts on the
 * printed trace.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// stage 10, its bad and true endings, and the Archive scene
public class Stage10Tests
{
	// love items of st1..st9 handed and every archive read
	static readonly string[] Progress = Enumerable.Range(0, 9).Select(i => "loveItem" + i + "=handed")
		.Concat(Enumerable.Range(0, 8).Select(i => "archiveRead" + i + "=read")).ToArray();

	[Fact]
	public void BadEndFromStage10ToTheBadEndButtons()
	{
		string o = Game.Play("st10", Game.Data("st10"));
		Assert.Contains("> BtnRight\nmissed BtnRight: nothing there\n> Character_Kaede\n[kaede]", o);	// no arrows during the talk
		Assert.Contains("> WordsClose\nsound item_off\n> BtnRight\nsound move_se", o);
		Assert.Contains("> SetMemo\nitem used memo\n> BtnClose\nsound item_off\nitem got memo", o);
		Assert.Equal(2, Regex.Matches(o, "開いたみたいだ").Count);	// both tenkeys
		Assert.Contains("[kaede]  ああああ", o);
		Assert.Contains("> UpDoorChain\nitem used chaincutter", o);
		Assert.Contains("> EscapeRoom\nscene BadEnd", o);
		Assert.Contains("> OverAllTextBtn\nlabel Text: 僕が気づいたときには", o);
		Assert.Contains("> OverAllTextBtn\nshown BadEndLogo\nshown BadEndPicture", o);
		Assert.Contains("> TweetBtn\nsound moveBtn\nurl https://twitter.com/intent/tweet?", o);
		Assert.Contains("> LineBtn\nsound moveBtn\nurl http://line.me/R/msg/text/?", o);
		Assert.Contains("> TitleBtn\nscene Title", o);
		Assert.Contains("prefs loveItem9=handed", o);
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void TrueEndWithItsProgressAndTheSprayRefusedAfterTheDiary()
	{
		// Progress holds loveItem0 to loveItem8 and archiveRead0 to archiveRead7, the saved state
		// the true-end script is played with.
		string o = Game.Play("st10", Game.Data("st10true"), Progress);
		Assert.Contains("item got nikkibook", o);
		Assert.Contains("[kaede] 孝宏くんは覚えているかな", o);
		Assert.Contains("> BtnClose2\nsound item_off\n[takahiro] …思い…出した", o);
		Assert.Contains("> Character_Kaede\n[takahiro] …いや、これは使うべきじゃない", o);
		// After the diary, tapping Kaede brings Takahiro's refusal, and the spray is never used.
		Assert.DoesNotContain("item used spray", o);
		Assert.Contains("item got letter\nitem used memo", o);
		Assert.Contains("[kanade] 嘘だ！！！！", o);
		Assert.Contains("anim Kanade TrueEndAnime", o);
		Assert.Contains("scene TrueEnd", o);
		Assert.Contains("label Text: 明るく元気になった彼女は", o);
		Assert.Contains("shown KanadePicture", o);
		Assert.Contains("shown StaffRoll", o);
		Assert.Contains("url https://twitter.com/intent/tweet?", o);
		Assert.Contains("url http://line.me/R/msg/text/?", o);
		Assert.Contains("url mailto:", o);
		Assert.Contains("> ReviewBtn\nsound moveBtn\nurl", o);
		Assert.Contains("> TitleBtn\nscene Title", o);
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void FlowerBookHidesTheDiaryWithoutEveryArchiveRead()
	{
		string[] lines = Game.Data("st10").Split('\n');
		// Keeps the bad-end script up to and including its FlowerBook line, since IndexOf + 1
		// counts that line in. If the line were missing, IndexOf would give -1, so Take(0) would
		// give an empty script.
		string book = string.Join("\n", lines.Take(System.Array.IndexOf(lines, "FlowerBook") + 1));
		// Every Progress entry but archiveRead7 is saved, so seven of the eight archives are read
		// and GetDiary must give nothing.
		string o = Game.Play("st10", book + "\nGetDiary", Progress.Where(p => p != "archiveRead7=read").ToArray());
		Assert.Contains("> GetDiary", o);
		Assert.DoesNotContain("nikkibook", o);
	}

	[Fact]
	public void ArchivePagesShowWhenReleasedAndAreMarkedRead()
	{
		// All eight archives are saved as released, archiveState0 to archiveState7. No archiveRead
		// key is saved, so each read mark checked below must come from this run.
		string o = Game.Play("Archive", Game.Data("archive"), Enumerable.Range(0, 8).Select(i => "archiveState" + i + "=released").ToArray());
		Assert.Contains("> ArchiveSerif0\nshown ArchiveTextFrame\nlabel ArchiveText: 戸棚を整理していたら", o);
		Assert.Contains("> ArchiveTextFrame\nhidden ArchiveTextFrame", o);
		Assert.Matches(@"> ArchiveSerif7\nshown ArchiveTextFrame\n.*\nshown ArchiveHint", o);
		// The hint shows once, after the last page.
		Assert.Single(Regex.Matches(o, "shown ArchiveHint"));
		for (int i = 0; i < 8; i++) Assert.Contains("prefs archiveRead" + i + "=read", o);

		// With no saved states page 0 stays locked: no text opens and no read mark is saved.
		string locked = Game.Play("Archive", "ArchiveSerif0");
		Assert.DoesNotContain("ArchiveText", locked);
		Assert.DoesNotContain("archiveRead0", locked);
	}
}
