// Stand-in for the Heyzap SDK, not the SDK: a fetched video or interstitial is available until shown.
namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		public static void Start(string publisherId, int options) => AdStock.Start("Heyzap");
	}

	public static class HZVideoAd
	{
		public static void Fetch() => AdStock.Load("Heyzap", "video");
		public static bool IsAvailable() => AdStock.Has("Heyzap", "video");
		public static void Show() => AdStock.Show("Heyzap", "video");
	}

	public static class HZInterstitialAd
	{
		public static void Fetch() => AdStock.Load("Heyzap", "interstitial");
		public static bool IsAvailable() => AdStock.Has("Heyzap", "interstitial");
		public static void Show() => AdStock.Show("Heyzap", "interstitial");
	}
}
