// Stand-in for the Google Mobile Ads SDK, not the SDK: a banner shows as it loads; an interstitial or
// a rewarded video is ready once loaded; a rewarded video that is shown was watched, and raises
// OnAdRewarded.
namespace GoogleMobileAds.Common
{
	/// <summary>What the Google ad formats share: loaded, then shown once.</summary>
	public class AdClient
	{
		const string network = "Google Mobile Ads";
		readonly string format;

		protected AdClient(string format) { this.format = format; }

		protected void Load() => AdStock.Load(network, format);

		public bool IsLoaded() => AdStock.Has(network, format);

		public void Show()
		{
			if (AdStock.Show(network, format))
				Watched();
		}

		protected virtual void Watched() { }
	}
}

namespace GoogleMobileAds.Api
{
	using GoogleMobileAds.Common;

	public class BannerView : AdClient
	{
		public BannerView(string adUnitId) : base("banner") { }

		public void LoadAd()
		{
			Load();
			Show();
		}
	}

	public class InterstitialAd : AdClient
	{
		public InterstitialAd(string adUnitId) : base("interstitial") { }
		public void LoadAd() => Load();
	}

	public class RewardBasedVideoAd : AdClient
	{
		internal static RewardBasedVideoAd instance;
		public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();

		RewardBasedVideoAd() : base("rewarded video") { }

		public event System.EventHandler OnAdRewarded;
		public void LoadAd(string adUnitId) => Load();
		protected override void Watched() => OnAdRewarded?.Invoke(this, System.EventArgs.Empty);
	}
}
