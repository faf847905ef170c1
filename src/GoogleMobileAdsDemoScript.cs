using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Requests and shows the Google Mobile Ads banner, interstitial and rewarded video for every scene,
/// and pays a watched rewarded video once a view.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour {

	public static GoogleMobileAdsDemoScript instance;

	BannerView bannerView;
	InterstitialAd interstitial;
	RewardBasedVideoAd rewardBasedVideo;

	void Awake () {

		instance = this;
		// One object serves every scene, so it is kept across scene loads.
		DontDestroyOnLoad(gameObject);

		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
	}

	public void RequestBanner()
	{
		bannerView = new BannerView("YOUR_BANNER_AD_UNIT_ID");
		bannerView.LoadAd();
	}

	public void RequestInterstitial()
	{
		interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
		interstitial.LoadAd();
	}

	public void RequestRewardBasedVideo()
	{
		rewardBasedVideo.LoadAd("YOUR_REWARDED_VIDEO_AD_UNIT_ID");
	}

	public void ShowInterstitial()
	{
		if(interstitial != null && interstitial.IsLoaded())
			interstitial.Show();
	}

	/// <summary>
	/// CashRewarded is reset to 0 before each view, so a view pays once. The main menu pays through
	/// its own message; elsewhere the points are added to the stored total.
	/// </summary>
	void HandleRewardBasedVideoRewarded(object sender, System.EventArgs args)
	{
		if(PlayerPrefs.GetInt("CashRewarded") == 1)
			return;
		PlayerPrefs.SetInt("CashRewarded", 1);

		MainMenuUIController mainMenu = FindObjectOfType<MainMenuUIController>();
		if(mainMenu)
			mainMenu.CallRewardAds();
		else
			PlayerPrefs.SetFloat("TotalCash", PlayerPrefs.GetFloat("TotalCash") + 5000);
	}
}
