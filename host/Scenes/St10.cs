// Stage 10: Kaede's talk, the memo on the outlet, the two tenkeys, the flower book; the bad end (spray, chain cutter, escape)
// and the true end (the diary behind the flower book, the letter, the persuasion).
using UnityEngine;

static partial class SceneBuilders
{
	static void Build_st10()
	{
		Stage s = Stage.Common(10);
		GameManager_St10 gm = s.gameManager.AddComponent<GameManager_St10>();

		// living: Kaede before the chained door, the living shelf (code "DARK"), the hint light
		gm.bgKaede = B.Go("BgKaede", s.bg[0]);
		gm.kaede = s.Kaede(gm.bgKaede);
		B.Tap3D("Character_Kaede", gm.bgKaede);
		gm.bgChain = B.Tk2d("BgChain", s.bg[0]);
		gm.informationLight1 = B.Tk2d("InformationLight1", s.bg[0]);
		gm.bgDoorShadow = B.Many(2, i => B.Tk2d("BgDoorShadow" + i, s.bg[0]));
		GameObject upDoor = s.CloseUp("UpDoor", s.bg[0]);
		gm.upKaede = B.Go("UpKaede", upDoor);
		B.Tap3D("Character_UpKaede", gm.upKaede);
		gm.door = B.Tk2d("Door", upDoor, "living_up_door_0");
		gm.upChain = B.Tk2d("UpDoorChain", upDoor);
		gm.upChain.gameObject.AddComponent<BoxCollider>().enabled = false;
		gm.escapeBtn = B.Tap3D("EscapeRoom", upDoor, false);
		gm.kanade = B.Go("Kanade", upDoor);
		gm.kanade.AddComponent<Animation>();
		gm.livingShelf = B.Tap3D("Gimmic_UpLivingShelf", s.bg[0], false);
		GameObject shelf = B.Go("UpLivingShelf", s.gimmic);
		B.Tap3D("UpLivingShelfBG", shelf);
		GameObject dust = B.Tap3D("Dust", shelf, false);
		gm.letter = B.Tap3D("GetLetter", shelf);
		gm.letter.SetActive(false);

		// kitchen: the memo and the letter tenkey
		B.Tap3D("GetMemo", s.bg[2]);
		gm.alphabetTenkey = Tenkey(s, s.bg[2], 4, out gm.alphabetTenkeyBtn, out gm.tenkeyAlphabet, "tenkey_a", "AlphabetTenkey");

		// bath: the outlet the memo is laid on
		GameObject outlet = s.CloseUp("UpOutlet", s.bg[3]);
		B.Tap3D("RemoveOutlet", outlet);
		gm.memoOutlet = B.Tap3D("SetMemo", outlet, false);
		gm.memoOutlet.AddComponent<MeshRenderer>().enabled = false;

		// toilet, bedroom: the chain cutter and the spray
		GameObject cutter = B.Tap3D("GetCutter", s.bg[4]);
		GameObject spray = B.Tap3D("GetSpray", s.bg[6]);
		gm.sprayMist = B.Tk2d("SprayMist");

		// own room: the number tenkey and the flower book with the diary behind it
		gm.numberTenkey = Tenkey(s, s.bg[5], 5, out gm.numberTenkeyBtn, out gm.tenkeyNumber, "t_0", "NumberTenkey");
		GameObject book = s.CloseUp("UpFlowerBook", s.bg[5]);
		gm.flowerBook = B.Tk2d("FlowerBook", book, "book_up_1");
		gm.flowerBook.gameObject.AddComponent<BoxCollider>().enabled = false;
		gm.bgDiary = B.Go("BgDiary", book, false);
		B.Tap3D("GetDiary", gm.bgDiary);

		gm.badEndItems = new[] { cutter, spray };
		gm.trueEndItems = new[] { dust };
		gm.flashBacks = B.Many(3, i => B.Tk2d("FlashBack" + i));
		gm.effectFade = B.Tk2d("EffectFade");
		gm.recollectionBtn = s.btnManager.recollectionBtn;

		B.Tap3D("Itemmemo", s.ItemCloseUp("memo"));
		B.Tap3D("Itemchaincutter", s.ItemCloseUp("chaincutter"));
		B.Tap3D("Itemspray", s.ItemCloseUp("spray"));
		B.Tap3D("ItemDiary", s.ItemCloseUp("nikkibook"));
		B.Tap3D("ItemLetter", s.ItemCloseUp("letter"));
	}
}
