// Stand-in for the Chartboost SDK, not the SDK: a cached interstitial is there until shown.
namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() => name;
	}

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location) => AdStock.Load("Chartboost", "interstitial at " + location);
		public static bool hasInterstitial(CBLocation location) => AdStock.Has("Chartboost", "interstitial at " + location);
		public static void showInterstitial(CBLocation location) => AdStock.Show("Chartboost", "interstitial at " + location);
	}
}
