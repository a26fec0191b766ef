// Stage 1: Kaede's talk, the recollection tutorial, the shelf knob and the photo.
using UnityEngine;

static partial class SceneBuilders
{
	static void Build_st1()
	{
		// Stage.Common builds the parts every stage shares. The stage's own manager goes onto its
		// gameManager object.
		Stage s = Stage.Common(1);
		GameManager_St1 gm = s.gameManager.AddComponent<GameManager_St1>();
		gm.kaede = s.KaedeUp();
		gm.kaedeCollider = s.kaedeCollider;
		gm.doorShadow = B.Many(2, i => B.Tk2d("DoorShadow" + i, s.bg[0]));
		B.Tap3D("HiddenStorageCover", s.bg[0]);
		gm.bgShelfNub = B.Tap3D("GetShelfNub", s.bg[2]);
		GameObject setNub = B.Tap3D("SetShelfNub", s.bg[6]);
		// The nub's mesh renderer starts disabled.
		setNub.AddComponent<MeshRenderer>().enabled = false;
		// The bottom shelf starts shut.
		gm.bottomShelf = B.Tap3D("Gimmic_BottomShelf", s.bg[6], false);
		B.Tap3D("GetPicture", B.Go("BottomShelf", s.gimmic));
		B.Tap3D("ItemShelfNub", s.ItemCloseUp("totte_up"));
		B.Tap3D("ItemPicture", s.ItemCloseUp("photo_st1"));
	}
}
