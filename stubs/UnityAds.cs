// Stand-in for the Unity Ads SDK, not the SDK: initializing once makes the "video" and
// "rewardedVideo" placements ready; a shown video was watched to the end.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		const string network = "Unity Ads";

		/// <summary>Later calls change nothing, as the SDK is initialized already.</summary>
		public static void Initialize(string gameId, bool testMode)
		{
			if (!AdStock.Start(network))
				return;
			AdStock.Load(network, "video");
			AdStock.Load(network, "rewardedVideo");
		}

		public static bool IsReady() => IsReady("video");
		public static bool IsReady(string placementId) => AdStock.Has(network, placementId);
		public static void Show() => Show("video", null);

		public static void Show(string placementId, ShowOptions options)
		{
			if (AdStock.Show(network, placementId))
				options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
