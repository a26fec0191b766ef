// Stage 6: the mixer, milk and strawberries, the plug and the switch, the strawberry-milk hint, the number tenkey, the photo; the apple.
using UnityEngine;

static partial class SceneBuilders
{
	static void Build_st6()
	{
		Stage s = Stage.Common(6);
		GameManager_St6 gm = s.gameManager.AddComponent<GameManager_St6>();
		gm.kaede = s.KaedeUp();
		gm.doorShadow = new tk2dSprite[0];

		// kitchen: the mixer, the milk, the outlet
		B.Tap3D("GetMixer", s.bg[2]);
		B.Tap3D("GetMilk", s.bg[2]);
		gm.mixerCode = B.Tk2d("SetConecter", s.bg[2]).gameObject;
		gm.mixerCode.AddComponent<BoxCollider>();
		gm.mixerCode.renderer.enabled = false;
		gm.electSwitch = B.Tk2d("ElectOutletSwtch", s.bg[2], "outlet_off");
		gm.electSwitch.gameObject.AddComponent<BoxCollider>();
		B.Tap3D("Item3", s.bg[3]);		// the strawberries
		gm.bgApple = B.Tap3D("Item0", s.bg[6]);

		// the mixer seen close, with its contents
		GameObject mixer = s.ItemCloseUp("mixer");
		B.Tap3D("MixerTop", mixer);
		B.Tap3D("MixerBottom", mixer);
		gm.mixerLamp = B.Tk2d("MixerLamp", mixer).gameObject;
		gm.milkAndStrawberry = B.Many(4, i => Clear(B.Tk2d("MilkAndStrawberry" + i, mixer)));
		gm.strawberry = B.Many(2, i => Clear(B.Tk2d("Strawberry" + i, mixer)));
		gm.mixerAnime = B.Many(2, i => B.Go("MixerAnime" + i, mixer).AddComponent<tk2dSpriteAnimator>());
		B.Tap3D("ItemMilk", s.ItemCloseUp("milk_up"));
		B.Tap3D("ItemStrawberry", s.ItemCloseUp("sustrawberry"));
		B.Tap3D("ItemApple", s.ItemCloseUp("apple"));
		B.Tap3D("ItemPicture", s.ItemCloseUp("photo_st6"));
		B.Tap3D("_15369Serif", B.Go("UpHint", s.gimmic));

		// own room: the number tenkey and the shelf it opens
		GameObject tenkey = B.Go("Tenkey", s.gimmic);
		gm.tenkey = B.Tap3D("Gimmic_Tenkey", s.bg[5]);
		gm.tenkeyNumber = B.Many(5, i => B.Tk2d("TenkeyBtn" + i, tenkey, "t_0"));
		gm.tenkeyBtn = B.Many(5, i => gm.tenkeyNumber[i].gameObject.AddComponent<BoxCollider>().gameObject);
		gm.oneRoomShelf = B.Tap3D("Gimmic_OneRoomShelf", s.bg[5], false);
		B.Tap3D("GetPicture", B.Go("OneRoomShelf", s.gimmic));

		// a sprite that fades in later
		static tk2dSprite Clear(tk2dSprite t)
		{
			t.color = new Color(1, 1, 1, 0);
			return t;
		}
	}
}
