// Stage 8: the towels and the three dirty paintings, the words on them, the number tenkey, the box, the photo; the ring.
using UnityEngine;

static partial class SceneBuilders
{
	static void Build_st8()
	{
		Stage s = Stage.Common(8);
		GameManager_St8 gm = s.gameManager.AddComponent<GameManager_St8>();
		gm.kaede = s.KaedeUp();
		gm.doorShadow = new tk2dSprite[0];

		B.Tap3D("AlphabetTowel", s.bg[3]);
		gm.bgRing = B.Tap3D("Item0", s.bg[5]);
		for (int i = 1; i <= 4; i++) B.Tap3D("ItemTowel" + i, s.ItemCloseUp("towel_" + i));
		B.Tap3D("ItemRing", s.ItemCloseUp("ring"));
		B.Tap3D("ItemPicture8", s.ItemCloseUp("photo_st8"));

		// the paintings, each under its dirt
		gm.bgLivingPicture = Painting("UpPicture_Scenery", s.bg[0], "living_picture_ss_0");
		gm.livingPicture = B.Tk2d("LivingPictureDirt", gm.bgLivingPicture.gameObject);
		gm.bgToiletPicture = Painting("ToiletPicture", s.bg[4], "toilet_picture_1");
		gm.toiletPicture = B.Tk2d("ToiletPictureDirt", gm.bgToiletPicture.gameObject);
		gm.bgBedRoomPicture = Painting("BedRoomPicture", s.bg[6], "bedroom_kaiga_0");
		gm.bedRoomPicture = B.Tk2d("BedRoomPictureDirt", gm.bgBedRoomPicture.gameObject);

		// living: the number tenkey on the box it opens
		gm.tenkey = Tenkey(s, s.bg[0], 5, out gm.tenkeyBtn, out gm.tenkeyNumber, "t_0");
		gm.livingBox = Shelf(s, s.bg[0], "LivingBox");

		static tk2dSprite Painting(string name, GameObject room, string sprite)
		{
			tk2dSprite p = B.Tk2d(name, room, sprite);
			p.gameObject.AddComponent<BoxCollider>();
			return p;
		}
	}
}
