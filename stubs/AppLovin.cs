// Stand-in for the AppLovin SDK, not the SDK: a preloaded interstitial is there until shown.
public static class AppLovin
{
	public static void InitializeSdk() => AdStock.Start("AppLovin");
	public static void PreloadInterstitial() => AdStock.Load("AppLovin", "interstitial");
	public static bool HasPreloadedInterstitial() => AdStock.Has("AppLovin", "interstitial");
	public static void ShowInterstitial() => AdStock.Show("AppLovin", "interstitial");
}
