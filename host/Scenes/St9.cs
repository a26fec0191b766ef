// Stage 9: the memo, the poster, the toilet paper turned and torn off, the letter tenkey, the photo; the clock.
using UnityEngine;

static partial class SceneBuilders
{
	static void Build_st9()
	{
		Stage s = Stage.Common(9);
		GameManager_St9 gm = s.gameManager.AddComponent<GameManager_St9>();
		gm.kaede = s.KaedeUp();
		gm.doorShadow = new tk2dSprite[0];
		gm.judgeRange = 100;

		B.Tap3D("Item2", s.bg[2]);		// the grey memo
		gm.toiletPaper = B.Tk2d("ToiletPaper", s.bg[4], "toiletpaper_up_1");
		B.At(gm.toiletPaper.gameObject, 320, 480, 0).AddComponent<BoxCollider>().size = new Vector3(640, 300, 1);	// the roll across the toilet wall, swiped along
		B.Tap3D("Poster", s.bg[6]);
		gm.bgPoster = B.Tk2d("BgPoster", s.bg[6]).gameObject;
		gm.bgClock = B.Tap3D("Item0", s.bg[6]);
		B.Tap3D("Itemmemo_bglay", s.ItemCloseUp("memo_bglay"));
		B.Tap3D("Itemmemo_white", s.ItemCloseUp("memo_white"));
		B.Tap3D("ItemClock", s.ItemCloseUp("clock"));
		B.Tap3D("ItemPicture", s.ItemCloseUp("photo_st9"));

		// own room: the letter tenkey and the shelf it opens
		gm.tenkey = Tenkey(s, s.bg[5], 5, out gm.tenkeyBtn, out gm.tenkeyAlphabet, "tenkey_a");
		gm.oneRoomShelf = Shelf(s, s.bg[5], "OneRoomShelf");
	}
}
