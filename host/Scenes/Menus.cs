// The title, the opening and stage select.
using UnityEngine;

static partial class SceneBuilders
{
	internal static void Camera2D()
	{
		// The camera sits at the origin and is tagged so Camera.main finds it. Every scene built
		// with Camera2D also gets a PlayerAction.
		GameObject cam = B.At(B.Go("Main Camera"), 0, 0, 0);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		B.Add<PlayerAction>("PlayerAction");
	}

	static void Build_Title()
	{
		Camera2D();
		UIManager ui = B.Add<UIManager>("UIManager");
		ui.fadeAnime = B.Add<UISprite>("FadeAnime");
		// The fade starts inactive on the title.
		ui.fadeAnime.gameObject.SetActive(false);
		// BtnStart and BtnSelect get no OnClick here, so only Engine.Tap reaches them.
		B.Tap3D("BtnStart");
		B.Tap3D("BtnSelect");
		// The archive button calls SeceneChange directly.
		B.OnClick(B.Tap2D("BtnArchive"), () => ui.SeceneChange(Scenes.ARCHIVE));
		Extras.Title();	// the sound manager and the share buttons (host/Scenes/Extras.cs)
	}

	static void Build_Op()
	{
		Camera2D();
		Opening op = B.Add<Opening>("Opening");
		op.fadeAnime = B.Add<UISprite>("FadeAnime");
		// The fade gets a full-screen collider at the B.Guards depth.
		B.FullScreen(op.fadeAnime.gameObject.AddComponent<BoxCollider2D>().gameObject, B.Guards);
		op.wordsImage = B.Add<UISprite>("WordsImage");
		op.bloodShower = B.Add<UISprite>("BloodShower");
		op.bloodShower.color = new Color(1, 1, 1, 0);
		op.opText = B.Add<UILabel>("OpText");
		op.opCursor = B.Add<UISprite>("OpCursor");
		op.uiDeffece = B.Tap2D("OpTap", null, false);
		// Each tap on OpTap that the raycast reaches calls AdbanceOpeningText.
		B.OnClick(op.uiDeffece, op.AdbanceOpeningText);
		op.textData = new[] {
			"目が覚めると、見知らぬ部屋にいた",
			"ドアには鍵がかかっている",
			"窓の外は、見覚えのない景色だ",
			"「たかひろくん、おはよう」",
			"聞き覚えのある声がした･･･" };
		// The label starts on the first of the five lines.
		op.opText.text = op.textData[0];
	}

	static void Build_StageSelect()
	{
		Camera2D();
		B.Add<AdManager>("Ad");
		UIManager ui = B.Add<UIManager>("UIManager");
		for (int i = 1; i <= 10; i++) {
			// Only st1 is created active.
			GameObject st = B.Tap3D("st" + i, null, i == 1);
			// st is declared inside the loop, so each handler captures its own button.
			B.OnClick(st, () => ui.UIAction2D(st.transform));	// NGUI's button event
			B.Watched.Add(B.Go("StCover" + i, null, i > 1).transform);	// stage 1 is open from the start
			B.Tk2d("No" + i);
			tk2dSprite heart = B.Tk2d("ClearHart" + i);
			// Hearts start hidden and are watched, so a heart appearing prints.
			heart.renderer.enabled = false;
			B.Watched.Add(heart);
		}
		B.Tap3D("btn_home");
	}
}
