// What the title and every stage hold beside their own objects: the sound manager, the share buttons (Social),
// the stage menu's extras (the TV, share/report/review buttons, the review pop-up) and the toolbars and banner.
using UnityEngine;

static class Extras
{
	// SoundManager is kept across scenes (DontDestroyOnLoad): each scene that needs it holds one (the title, AnotherEnd);
	// the first one made lives on and a later one destroys itself in Awake (Singleton<SoundManager>).
	public static void SoundManager()
	{
		SoundManager sound = B.Add<SoundManager>("SoundManager");
		SE btn = new SE();
		B.Set(btn, "clip", new AudioClip { name = "Btn" });
		B.Set(sound, "bgm_list", new BGM[0]);
		B.Set(sound, "se_list", new[] { btn });
	}

	// the title's share buttons: Twitter, LINE, the share sheet with the screenshot, and a picture with its own message
	public static void Title()
	{
		SoundManager();
		Share("ShareTwitter", Social.SNSType.Twitter);
		Share("ShareLine", Social.SNSType.LINE);
		Share("Share", Social.SNSType.All);
		Social picture = B.Tap2D("SharePicture").AddComponent<Social>();
		picture.type = Social.SNSType.Texture;
		B.Set(picture, "path", "screenshot.png");
		B.Set(picture, "com", 2);
		B.OnClick(picture.gameObject, picture.ShareInTexture);
	}

	static void Share(string name, Social.SNSType type)
	{
		Social social = B.Tap2D(name).AddComponent<Social>();
		social.type = type;
		B.OnClick(social.gameObject, social.OnSNS);
	}

	public static void StageMenu(Stage s)
	{
		UIManager um = s.uiManager;
		// the TV: its switch, two lights, two app icons shown when it is on, and the ask window of an icon
		B.Tap3D("TvSwitch", s.menu);
		um.tvLight = B.Many(2, i => B.Tk2d("TvLight" + i, s.menu));
		um.tvIcon = B.Many(2, i => B.Tk2d("AppIcon" + i, s.menu));
		for (int i = 0; i < 2; i++) {
			um.tvLight[i].renderer.enabled = false;
			um.tvIcon[i].gameObject.AddComponent<BoxCollider>();
			um.tvIcon[i].gameObject.SetActive(false);
		}
		um.iconURL = B.Many(4, i => "https://apps.example/yandere/app" + i);
		um.askWindow = B.Go("AskWindow", s.menu, false);
		B.Tap3D("GoToLink", um.askWindow);
		B.Tap3D("NoThank", um.askWindow);
		// share, report and review (UIAction2D), and the review pop-up, off screen until UIManager.ReviewPopUp()
		foreach (string b in new[] { "BtnTwitter", "BtnLine", "BtnReport", "BtnReview" }) B.Tap2D(b, s.menu);
		um.reviewPopUpObj = B.Go("ReviewPopUp");
		um.reviewPopUpObj.transform.localPosition = new Vector3(320, -960, 0);
		B.Tap2D("BtnReviewClose", um.reviewPopUpObj);
		// the item bar starts at its left end (UIManager.ItemMove scrolls it between x 230 and -400)
		Transform itemBox = GameObject.Find("ItemBox").transform;
		itemBox.localPosition = new Vector3(230, 0, B.Ui);
		// the footer banner and the toolbars (ToolBarManager), a banner placed by BannerAnchor
		B.Tk2d("FooterBannerBase");
		B.Add<UIAnchor>("BottomToolbar");
		B.Go("TopToolbar");
		B.Add<ToolBarManager>("ToolBarManager");
		BannerAnchor banner = B.Add<BannerAnchor>("TopBanner");
		banner.type = BannerAnchor.Type.NGUI;
		banner.point = BannerAnchor.Point.TopCenter;
		banner.main_camera = GameObject.Find("Main Camera").camera;
		banner.ui_camera = B.Add<Camera>("UI Camera");
		B.Watched.AddRange(new Component[] { um.tvLight[0], um.tvLight[1], um.tvIcon[0], um.tvIcon[1], um.askWindow.transform });
		B.Bars.Add(itemBox);
	}
}
