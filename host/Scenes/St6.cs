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
		B.Tap3D("GoUpToLivingDoor", s.bg[0]);	// the door seen close (room 1), left by BtnReturn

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
		gm.milkAndStrawberry = B.Many(4, i => Faded("MilkAndStrawberry" + i, mixer));
		gm.strawberry = B.Many(2, i => Faded("Strawberry" + i, mixer));
		gm.mixerAnime = B.Many(2, i => B.Go("MixerAnime" + i, mixer).AddComponent<tk2dSpriteAnimator>());
		B.Tap3D("ItemMilk", s.ItemCloseUp("milk_up"));
		B.Tap3D("ItemStrawberry", s.ItemCloseUp("sustrawberry"));
		B.Tap3D("ItemApple", s.ItemCloseUp("apple"));
		B.Tap3D("ItemPicture", s.ItemCloseUp("photo_st6"));
		B.Tap3D("_15369Serif", B.Go("UpHint", s.gimmic));

		// own room: the number tenkey and the shelf it opens
		gm.tenkey = Tenkey(s, s.bg[5], 5, out gm.tenkeyBtn, out gm.tenkeyNumber, "t_0");
		gm.oneRoomShelf = Shelf(s, s.bg[5], "OneRoomShelf");
	}
}
