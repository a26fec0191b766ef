using Xunit;

// a tap reaches what Unity's raycast would reach at the tapped object's place, and nothing else
public class TapTests
{
	[Fact]
	public void AnObjectInAnotherRoomAnswersOnlyOnceThePlayerHasWalkedThere()
	{
		// A room's objects answer only while the player stands in that room.
		string o = Game.Play("st2", "Gimmic_Tenkey\nBtnRight\nGimmic_Tenkey");
		Assert.Contains("> Gimmic_Tenkey\nmissed Gimmic_Tenkey: nothing there\n> BtnRight", o);
		// Only the output before the first server line is checked. Without such a line, Substring
		// throws.
		Assert.EndsWith("> Gimmic_Tenkey\nsound item_on", o.Substring(0, o.IndexOf("\nserver")));
	}

	[Fact]
	public void DuringATalkTheWordsColliderCoversTheRoom()
	{
		string o = Game.Play("st1", "HiddenStorageCover\nWordsAdbance");
		Assert.Contains("> HiddenStorageCover\nmissed HiddenStorageCover: hit WordsCollider\n> WordsAdbance\nsound move_se", o);
	}
}
