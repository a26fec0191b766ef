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
		GameObject tenkey = B.Go("Tenkey", s.gimmic);
		gm.tenkey = B.Tap3D("Gimmic_Tenkey", s.bg[5]);
		gm.tenkeyAlphabet = B.Many(4, i => B.Tk2d("TenkeyBtn" + i, tenkey, "tenkey_c"));
		gm.tenkeyBtn = B.Many(4, i => gm.tenkeyAlphabet[i].gameObject.AddComponent<BoxCollider>().gameObject);
		gm.oneRoomShelf = B.Tap3D("Gimmic_OneRoomShelf", s.bg[5], false);
		B.Tap3D("GetPicture", B.Go("OneRoomShelf", s.gimmic));
	}
}
