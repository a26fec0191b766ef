/*
 * Plays stages 6 to 9 through Game.Play, which runs a scene on a script of inputs and returns a
 * text log, and checks that log for expected lines. The theories take their scripts from
 * Game.Data, keyed by stage or by stage plus "-slip", while the facts spell out short input
 * scripts inline. Each check is a substring search, so the runs of lines, including the "> " echo
 * of each input, are what pin down order.
 */
using Xunit;

// stages 6 to 9 played from start to clear, the stage 9 swipe and a harmless slip in each
public class Stages6To9Tests
{
	[Theory]
	[InlineData(6, "apple", "anim MixerAnime1 strawberryAnime\nsound mixer_se1\nitem got mixer2\nitem used mixer1", "[takahiro] いちごミルクだ")]
	[InlineData(7, "bear", "> OutletNail3\nitem used driver", "sound open_key_se\nitem used key")]
	[InlineData(8, "ring", "item got towel_4\nitem used towel_3", "[takahiro] 二人の男女が港にいる絵画だ 上にJuicyと書いてある")]
	[InlineData(9, "clock", "> swipe ToiletPaper 200\nsound item_on\nitem got memo_white", "> Poster\n")]
	public void StagePlaysToClearWithItsLoveItemAndArchive(int n, string loveItem, string step, string other)
	{
		// Both scene and script are named from n, so stage 6 plays scene "st6" with the "st6"
		// script.
		string o = Game.Play("st" + n, Game.Data("st" + n));
		Assert.Contains(step, o);
		Assert.Contains(other, o);
		Assert.Contains("[takahiro] 開いたみたいだ", o);
		Assert.Contains("item used " + loveItem, o);
		Assert.Contains("item used photo_st" + n, o);
		Assert.Contains("ロックが解除されました", o);
		// The prefs keys lag the stage number: for n = 6 the log must hold loveItem5,
		// archiveState4 and ClearStage6, and then load scene st7.
		Assert.Contains("prefs loveItem" + (n - 1) + "=handed", o);
		Assert.Contains("prefs archiveState" + (n - 2) + "=released", o);
		Assert.Contains("prefs ClearStage" + n + "=Clear", o);
		Assert.Contains("scene st" + (n + 1), o);
		Assert.DoesNotContain("Exception", o);
		Assert.DoesNotContain("no object", o);
	}

	[Fact]
	public void ToiletPaperTearsOffOnlyWhenTurnedAndSwipedFarEnough()
	{
		string o = Game.Play("st9", "BtnRight\nBtnRight\nBtnRight\nswipe ToiletPaper 200\nToiletPaper\nswipe ToiletPaper 50\nswipe ToiletPaper -200");
		// The four inputs echo back to back with nothing logged between them, so only the last
		// swipe, -200 after the tap, gives the sound and the memo.
		Assert.Contains("> swipe ToiletPaper 200\n> ToiletPaper\n> swipe ToiletPaper 50\n> swipe ToiletPaper -200\nsound item_on\nitem got memo_white", o);
	}

	// the running mixer stops with its sound when it is unplugged (leaving the door by BtnReturn) or its outlet switched off
	[Fact]
	public void MixerStopsWithItsSoundWhenUnpluggedOrSwitchedOff()
	{
		// Shared prefix that sets the mixer up and starts it; both plays below extend it.
		string mixing = "BtnRight\nGetMixer\nBtnClose2\nGetMilk\nBtnClose2\nUseItem0\nUseItem0\nUseItem1\nMixerTop\nBtnClose2\nUseItem0\nSetConecter\nElectOutletSwtch\nUseItem0\nMixerBottom\nBtnClose2\n";
		string o = Game.Play("st6", mixing + "BtnLeft\nGoUpToLivingDoor\nBtnReturn\nBtnRight\nUseItem0\nMixerTop");
		// Right after the BtnReturn echo come two move_se lines and then the stop of mixer_se1,
		// before any later input is echoed.
		Assert.Contains("> BtnReturn\nsound move_se\nsound move_se\nsound stop mixer_se1\n", o);
		Assert.DoesNotContain("今フタを開けるのは危ない", o);
		Assert.Contains("> ElectOutletSwtch\nsound outlet_elec_se\nsound stop mixer_se1\n", Game.Play("st6", mixing + "ElectOutletSwtch"));
	}

	[Theory]
	[InlineData(6, "> MixerBottom\n[takahiro] ミキサーだ コンセントに刺さっていないな\n> WordsClose", "> MixerBottom\n[takahiro] このまま回すのは危ないな")]
	[InlineData(7, "> OutletNail0\n[takahiro] ドライバーがあれば回せそうだ\n> WordsClose", "> OutletNail3\nitem used driver")]
	[InlineData(8, "> ToiletPicture\n[takahiro] この絵画汚れてるみたいだ･･･\n> WordsClose", "> ToiletPicture\nsound towel_se\nitem got towel_2\nitem used towel_1")]
	[InlineData(9, "> TenkeyBtn4\n> BtnClose\nsound item_off\n> Gimmic_OneRoomShelf\nmissed Gimmic_OneRoomShelf: nothing there\n> Gimmic_Tenkey", "> TenkeyBtn4\n[takahiro] 開いたみたいだ")]
	public void SlipChangesNothingAndThePuzzleStillWorks(int n, string slip, string after)
	{
		string o = Game.Play("st" + n, Game.Data("st" + n + "-slip"));
		Assert.Contains(slip, o);
		Assert.Contains(after, o);
		// No animation line may appear anywhere in the slip run.
		Assert.DoesNotContain("anim ", o);
	}
}
