// Stand-ins for the device plug-ins (AudioController, AdManager, AdWebViewMenu, SocialConnector) and MiniJSON: each call becomes an Engine.Say message.
using System.Runtime.CompilerServices;
using StandIn;
using UnityEngine;

public static class AudioController {
	public static void Play(string audioID) => Engine.Say("sound", audioID);
	public static void Stop(string audioID) => Engine.Say("sound", "stop " + audioID);
}

public class AdManager : MonoBehaviour {
	public void AdShowBanner() => Ad();
	public void AdHideBanner() => Ad();
	public void AdShowBanner2() => Ad();
	public void AdHideBanner2() => Ad();
	public void AdShowBigBanner() => Ad();
	public void AdHideBigBanner() => Ad();
	public void AdShowIcon() => Ad();
	public void AdHideIcon() => Ad();
	public void BigBannerHide() => Ad();
	public void IconShow() => Ad();
	public void IconHide() => Ad();
	public void SceanMove() => Ad();
	static void Ad([CallerMemberName] string method = null) => Engine.Say("ad", method);
}

// the hint web page: loaded for the stage, then shown and hidden (what the player sees)
public class AdWebViewMenu : MonoBehaviour {
	int stage;
	public void HintShow(int stage) { this.stage = stage; Engine.Say("ad", "HintShow " + stage); }
	public void SetVisibilityOn() => Engine.Say("shown", "hint page of stage " + stage);
	public void SetVisibilityOff() => Engine.Say("hidden", "hint page");
}

public static class SocialConnector {
	public static void Share(string text, string url, string textureUrl) => Engine.Say("share", (string.IsNullOrEmpty(url) ? text : text + " " + url)
		+ (string.IsNullOrEmpty(textureUrl) ? "" : " picture " + System.IO.Path.GetFileName(textureUrl)));
}

// a namespace with no type does not reach other assemblies: one internal class keeps `using MiniJSON;` valid
namespace MiniJSON { static class Json { } }
