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
		am.defenceCollider = B.Tap3D("DefenceCollider", null, false);
		am.folder = B.Many(8, i => B.Tap3D("Lock" + i));
		am.rockMark = B.Many(8, i => B.Tk2d("Rock" + i));
		am.readedMark = B.Many(8, i => B.Tk2d("ReadMark" + i));
		foreach (tk2dSprite m in am.readedMark) m.renderer.enabled = false;
		am.archiveSerifCollider = B.Many(8, i => B.Tap3D("ArchiveSerif" + i, null, false));
		am.textFrame = Picture("ArchiveTextFrame");
		am.textFrame.gameObject.AddComponent<BoxCollider2D>().enabled = false;
		am.archiveText = B.Add<UILabel>("ArchiveText");
		am.archiveText.alpha = 0;
	}
}
