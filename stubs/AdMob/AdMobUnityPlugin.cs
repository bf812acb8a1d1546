// Stand-in for the AdMob ad plug-in (AdMobUnityPlugin): keeps the banner's state; no ads are served.
public static class AdMobUnityPlugin {
	public static string size, x, y;
	public static bool shown;

	public static void SetBanner(string sz) { size = sz; }
	public static void SetPosition(string xpos, string ypos) { x = xpos; y = ypos; }
	public static void ShowAds() { shown = true; }
	public static void HideAds() { shown = false; }
}
