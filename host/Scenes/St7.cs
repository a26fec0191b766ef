// Stage 7: the screwdriver and the four nails, the outlet cover, the key, the bedroom shelf, the letter tenkey, the photo; the bear.
using UnityEngine;

static partial class SceneBuilders
{
	static void Build_st7()
	{
		Stage s = Stage.Common(7);
		GameManager_St7 gm = s.gameManager.AddComponent<GameManager_St7>();
		gm.kaede = s.KaedeUp();
		gm.doorShadow = new tk2dSprite[0];
		gm.informaitonLight2 = B.Tk2d("InformationLight2");

		B.Tap3D("Item2", s.bg[4]);		// the screwdriver
		gm.bgBear = B.Tap3D("Item0", s.bg[6]);
		B.Tap3D("ItemDriver", s.ItemCloseUp("driver"));
		B.Tap3D("ItemBear", s.ItemCloseUp("bear"));
		B.Tap3D("ItemKey", s.ItemCloseUp("key"));
		B.Tap3D("ItemPicture", s.ItemCloseUp("photo_st7"));

		// kitchen: the outlet screwed shut, the key behind its cover
		GameObject outlet = s.CloseUp("Outlet", s.bg[2]);
		for (int i = 0; i < 4; i++) B.Tap3D("OutletNail" + i, outlet);
		gm.outletCover = B.Tap3D("OutletCover", outlet, false);
		gm.key = B.Tap3D("Item3", outlet, false);

		// bedroom: the locked shelf with the hint
		B.Tap3D("UseKey", s.bg[6]);
		gm.bedRoomShelf = B.Tap3D("Gimmic_BedRoomShelf", s.bg[6], false);
		B.Go("BedRoomShelf", s.gimmic);

		// own room: the letter tenkey and the shelf it opens
		gm.tenkey = Tenkey(s, s.bg[5], 4, out gm.tenkeyBtn, out gm.tenkeyAlphabet, "tenkey_c");
		gm.oneRoomShelf = Shelf(s, s.bg[5], "OneRoomShelf");
	}
}
