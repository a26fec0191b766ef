// The Archive scene: the diary pages released in the stages; a tap shows one and marks it read.
using UnityEngine;

static partial class SceneBuilders
{
	static void Build_Archive()
	{
		Camera2D();
		SerifManager serif = B.Add<SerifManager>("SerifManager");
		B.Set(B.Add<SerifDictionary>("SerifDictionary"), "serifManager", serif);
		UIManager ui = B.Add<UIManager>("UIManager");
		ui.fadeAnime = B.Add<UISprite>("FadeAnime");
		ArchiveManager am = B.Add<ArchiveManager>("ArchiveManager");
		B.Set(am, "flagManager", B.Add<FlagManager>("FlagManager"));
		B.Set(am, "uimanager", ui);
		B.Set(am, "serifManager", serif);
		B.Set(am, "archiveHint", Picture("ArchiveHint"));
		am.defenceCollider = B.FullScreen(B.Tap3D("DefenceCollider", null, false), B.Covers);
		GameObject shelf = B.At(B.Go("Folders"), 0, 0, B.Rooms);	// behind the defence and the text frame
		am.folder = B.Many(8, i => B.Tap3D("Lock" + i, shelf));
		am.rockMark = B.Many(8, i => B.Tk2d("Rock" + i));
		am.readedMark = B.Many(8, i => B.Tk2d("ReadMark" + i));
		foreach (tk2dSprite m in am.readedMark) m.renderer.enabled = false;
		am.archiveSerifCollider = B.Many(8, i => B.Tap3D("ArchiveSerif" + i, shelf, false));
		am.textFrame = Picture("ArchiveTextFrame");
		am.textFrame.gameObject.AddComponent<BoxCollider2D>().enabled = false;
		B.FullScreen(am.textFrame.gameObject, B.Covers);
		am.archiveText = B.Add<UILabel>("ArchiveText");
		am.archiveText.alpha = 0;
		B.Tap2D("BtnHome");	// UIManager.UIAction2D: back to the title
	}
}
