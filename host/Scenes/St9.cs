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
		GameObject tenkey = B.Go("Tenkey", s.gimmic);
		gm.tenkey = B.Tap3D("Gimmic_Tenkey", s.bg[5]);
		gm.tenkeyAlphabet = B.Many(5, i => B.Tk2d("TenkeyBtn" + i, tenkey, "tenkey_a"));
		gm.tenkeyBtn = B.Many(5, i => gm.tenkeyAlphabet[i].gameObject.AddComponent<BoxCollider>().gameObject);
		gm.oneRoomShelf = B.Tap3D("Gimmic_OneRoomShelf", s.bg[5], false);
		B.Tap3D("GetPicture", B.Go("OneRoomShelf", s.gimmic));
	}
}
