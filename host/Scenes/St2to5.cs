// Stages 2 to 5: each stage's tenkey, its hidden photo and love item, Kaede, and the archive form of Stage.Common.
using UnityEngine;

static partial class SceneBuilders
{
	// a tenkey: its opener "Gimmic_"+name in the room, its buttons name+"Btn"+i and their faces in the close-up
	static GameObject Tenkey(Stage s, GameObject room, int keys, out GameObject[] btns, out tk2dSprite[] faces, string sprite, string name = "Tenkey")
	{
		// With the defaults and 4 keys this makes Gimmic_Tenkey in the room, a Tenkey close-up
		// under the gimmick object, and TenkeyBtn0–3 and TenkeyFace0–3.
		GameObject opener = B.Tap3D("Gimmic_" + name, room);
		GameObject up = B.Go(name, s.gimmic);
		btns = B.Many(keys, i => B.Tap3D(name + "Btn" + i, up));
		// Every face starts with the same sprite name, the one passed in.
		faces = B.Many(keys, i => B.Tk2d(name + "Face" + i, up, sprite));
		return opener;
	}

	// a shelf that a code opens: its opener "Gimmic_"+name in the room, shut, and the photo in the close-up
	static GameObject Shelf(Stage s, GameObject room, string name)
	{
		// The photo inside the close-up is created first.
		B.Tap3D("GetPicture", B.Go(name, s.gimmic));
		// The opener is created shut, and the stage's own code reveals it.
		return B.Tap3D("Gimmic_" + name, room, false);
	}

	static void Build_st2()
	{
		Stage s = Stage.Common(2);
		GameManager_St2 gm = s.gameManager.AddComponent<GameManager_St2>();
		gm.kaede = s.KaedeUp();
		// The discard drops the faces.
		gm.tenkey = Tenkey(s, s.bg[2], 4, out gm.tenkeyBtn, out _, "");
		// Each arrow is parented to its own button, so tenkeyBtn needs at least four entries.
		gm.tenkeyArrow = B.Many(4, i => B.Go("TenkeyArrow" + i, gm.tenkeyBtn[i]));
		gm.hideStorageCover = B.Tap3D("HiddenStorageCover", s.bg[2], false);
		gm.bgPicture = B.Tap3D("GetPicture", s.bg[2], false);
		gm.bgStone = B.Tap3D("Item0", s.bg[2], false);
		B.Tap3D("ItemPicture", s.ItemCloseUp("photo_st2"));
		B.Tap3D("ItemStone", s.ItemCloseUp("Item_stone"));
	}

	// a sprite that fades in later (alpha 0); watched ones are printed when shown and hidden
	static tk2dSprite Faded(string name, GameObject parent, bool watch = false)
	{
		tk2dSprite s = B.Tk2d(name, parent);
		// Alpha 0 keeps the sprite hidden until the game fades it in; only those passed watch true
		// are printed.
		s.color = new Color(1, 1, 1, 0);
		if (watch) B.Watched.Add(s);
		return s;
	}

	static void Build_st3()
	{
		Stage s = Stage.Common(3);
		GameManager_St3 gm = s.gameManager.AddComponent<GameManager_St3>();
		gm.kaede = s.KaedeUp();
		// This tenkey has six keys, all showing the tenkey_c sprite.
		gm.tenkey = Tenkey(s, s.bg[5], 6, out gm.tenkeyBtn, out gm.tenkeyAlphabet, "tenkey_c");
		B.Tap3D("OutletPattern", s.bg[5]);
		B.Tap3D("ElectOutletSwtch", s.bg[5]);
		gm.bedRoomShelf = B.Tap3D("Gimmic_BedRoomShelf", s.bg[6], false);
		GameObject shelf = B.Go("BedRoomShelf", s.gimmic);
		gm.bgPicture = B.Tap3D("GetPicture", shelf);
		gm.bgFlower = B.Tap3D("Item0", shelf);
		B.Tap3D("ItemPicture", s.ItemCloseUp("photo_st3"));
		B.Tap3D("ItemFlower", s.ItemCloseUp("Item_flower"));
	}

	static void Build_st4()
	{
		Stage s = Stage.Common(4);
		GameManager_St4 gm = s.gameManager.AddComponent<GameManager_St4>();
		gm.kaede = s.KaedeUp();
		gm.tenkey = Tenkey(s, s.bg[5], 4, out gm.tenkeyBtn, out gm.tenkeyAlphabet, "tenkey_bule");
		gm.oneRoomBox = B.Tap3D("Gimmic_OneRoomBox", s.bg[5], false);
		GameObject box = B.Go("OneRoomBox", s.gimmic);
		B.Tap3D("GetPicture", box);
		gm.bgPen = B.Tap3D("Item0", box);
		B.Tap3D("BgKitchinWater", s.bg[2]);
		gm.waterFlow = Faded("WaterFlow", s.bg[2]);
		// The animator sits on the same object as the water sprite.
		gm.waterFlowAnime = gm.waterFlow.gameObject.AddComponent<tk2dSpriteAnimator>();
		gm.poolWater = Faded("PoolWater", s.bg[2], true);
		gm.bubbls = B.Go("Bubbles", s.bg[2]);
		// Makes BubbleGreen, BubbleBlue, BubbleYellow and BubbleRed, in that order.
		gm.bubble = B.Many(4, i => Faded("Bubble" + new[] { "Green", "Blue", "Yellow", "Red" }[i], gm.bubbls, true));
		foreach (tk2dSprite b in gm.bubble) b.gameObject.AddComponent<Animation>();
		B.Tap3D("BgWather", s.bg[3]);
		B.Tap3D("Item3", s.bg[6]);
		B.Tap3D("ItemWasher", s.ItemCloseUp("senzai"));
		B.Tap3D("ItemHanger0", s.ItemCloseUp("hanger_up_0"));
		B.Tap3D("ItemHanger1", s.ItemCloseUp("hanger_up_1"));
		B.Tap3D("ItemPicture", s.ItemCloseUp("photo_st4"));
		B.Tap3D("ItemPen", s.ItemCloseUp("pen"));
	}

	static void Build_st5()
	{
		Stage s = Stage.Common(5);
		GameManager_St5 gm = s.gameManager.AddComponent<GameManager_St5>();
		gm.kaede = s.KaedeUp();
		// A two-key number tenkey.
		gm.tenkey = Tenkey(s, s.bg[2], 2, out gm.tenkeyBtn, out gm.tenkeyNumber, "t_0");
		// The parent of the first key is the tenkey close-up, so the OK button sits beside the
		// keys.
		gm.tenkeyOKBtn = B.Tk2d("TenkeyOk", gm.tenkeyBtn[0].transform.parent.gameObject);
		// The collider lets a tap reach the OK button.
		gm.tenkeyOKBtn.gameObject.AddComponent<BoxCollider>();
		// The kitchen shelf holds the photo and starts shut.
		gm.kitchinShelf = Shelf(s, s.bg[2], "KitchinShelf");
		gm.shower = B.Tap3D("Gimmic_Shower", s.bg[3]);
		GameObject shower = B.Go("Shower", s.gimmic);
		B.Tap3D("ShowerSwitch", shower);
		gm.showerFlowWater = Faded("ShowerFlowWater", shower);
		gm.showerFlowAnime = gm.showerFlowWater.gameObject.AddComponent<tk2dSpriteAnimator>();
		gm.bathWater = Faded("BathWater", shower);
		gm.smoke = B.Many(2, i => Faded("Smoke" + i, shower));
		B.Tap3D("MirrorSerif", s.bg[3]);
		// Both mirror marks start faded and are watched.
		gm.onMirrorMark = B.Many(2, i => Faded("MirrorMark" + i, s.bg[3], true));
		B.Tap3D("Item2", s.bg[3]);
		B.Tap3D("ItemPicture5", s.ItemCloseUp("photo_st5"));
		B.Tap3D("ItemPicture5_2", s.ItemCloseUp("photo_st5_2"));
		B.Tap3D("ItemTowel", s.ItemCloseUp("towel_up"));
		// The joined picture is watched, so it prints when shown.
		B.Watched.Add(s.uiManager.jointPicture);
	}
}
