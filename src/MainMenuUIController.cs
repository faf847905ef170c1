/*
 * Drives the main menu: Start clears reward flags, starts the ad SDKs, preloads ads and shows the
 * stored TotalCash. BtnControl routes buttons by name, with Play showing an interstitial before
 * the Store scene loads. Each frame Update refreshes the cash text and shows the watch-video
 * button only when a rewarded video is ready. On Escape it opens the exit panel with the first
 * available ad. A finished rewarded video reaches adReward, which pays only while isShown is
 * false; BtnVideoClick clears that flag and adReward sets it after its message.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using Heyzap;
 using ChartboostSDK;
using UnityEngine.Advertisements;

public class MainMenuUIController : MonoBehaviour {

	public AudioSource btnSound;
    public GameObject WatchVideoBtn;
	private MenuManager menu;

	public Text TotalCash;

	public GameObject ExitPanel;

	public GameObject Loading;

	RewardBasedVideoAd rewardBasedVideo;

    public Text CongoTxt;

    bool isShown;
    public string  placementID = "rewardedVideo";

    public static int counter = 0;

    // Use this for initialization
    void Start () {

		// CashRewarded and isNext are cleared each time the menu scene starts.
		PlayerPrefs.SetInt("CashRewarded",0);

		PlayerPrefs.SetInt("isNext",0);

        isShown = false;

        rewardBasedVideo = RewardBasedVideoAd.Instance;

		Loading.SetActive(false);

        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", true);

        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);

        Chartboost.cacheInterstitial(CBLocation.Default);

        Chartboost.showInterstitial(CBLocation.Default);


        
        // Initialize Mobile Ad Relevant components.
        GoogleMobileAdsDemoScript.instance.RequestBanner(); 
        GoogleMobileAdsDemoScript.instance.RequestInterstitial(); 
        GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo();

        // A missing TotalCash key reads as 0.
        TotalCash.text = PlayerPrefs.GetFloat("TotalCash").ToString();

        AppLovin.InitializeSdk();
        HZVideoAd.Fetch();
        HZInterstitialAd.Fetch();
        AppLovin.PreloadInterstitial();

    }

	public void BtnControl(string btnName)

	{
		
		// Find sees only active objects: with the MainMenu panel active these names apply;
		// otherwise only Start is handled, after the click sound.
		if(GameObject.Find("MainMenu"))
		{
			if(btnName=="Play")
			{
				
				if(PlayerPrefs.GetInt("sound")==1)
					btnSound.Play();
				
				StartCoroutine(waitAd());
			}
			
			else if(btnName=="Rate")
			{
				
				if(PlayerPrefs.GetInt("sound")==1)
					btnSound.Play();
				
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.hunt.jungle.animals");
				
			}
			
			else if(btnName=="More")
			{
				
				if(PlayerPrefs.GetInt("sound")==1)
					btnSound.Play();
				
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");    
				
			}
			else if(btnName=="Privacy")
			{
				
				if(PlayerPrefs.GetInt("sound")==1)
					btnSound.Play();
				
				Application.OpenURL("http://www.developer.example/privacy.html");
				
			}
		}


		 
		else
		{
			if(PlayerPrefs.GetInt("sound")==1)
				btnSound.Play();

			// CHOOSE SCENE
			if(btnName=="Start")
			{
				Application.LoadLevel("GamePlay");
				
				
			}
		}
	}

	/// <summary>
	/// Shows the loading overlay, waits 1.5 s, shows the interstitial, then loads Store half a
	/// second later.
	/// </summary>
	IEnumerator waitAd()
	{
		Loading.SetActive(true);

		
		yield return new WaitForSeconds(1.5f);
		
		GoogleMobileAdsDemoScript.instance.ShowInterstitial(); 
		
		yield return new WaitForSeconds(.5f);
		
		Application.LoadLevel("Store");
	}

    // Exit Panel
    public void ExitPanelLinks(string Link)
    {
        if (Link == "link1")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sniper.killer.civilwar");
        }

        else if (Link == "link2")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sniper.elitekiller");
        }
    }

    public void ExitRate()
    {
        if (PlayerPrefs.GetInt("sound") == 1)
            btnSound.Play();

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.hunt.jungle.animals");
    }
    public void ExitOK()
    {
        Application.Quit();
    }

    public void ExitBack()
    {
        ExitPanel.SetActive(false);
    }

    public void Update()
    {
        // Refreshed every frame so cash added by adReward shows without a separate update.
        TotalCash.text = PlayerPrefs.GetFloat("TotalCash").ToString();

        if (GameObject.Find("MainMenu"))
        {
            // The button appears when either source has a video, checking the Unity Ads placement
            // first, then the Google rewarded video. This check uses the literal placement name
            // while BtnVideoClick uses placementID; they agree while the field keeps its default.
            if (Advertisement.IsReady("rewardedVideo"))
            {
               
                WatchVideoBtn.SetActive(true);
            }
            else if (rewardBasedVideo.IsLoaded())
            {
                WatchVideoBtn.SetActive(true);
            }

            else
            {
                WatchVideoBtn.SetActive(false);
            }

            // GetKeyDown is true only on the frame the key goes down, so a held key shows one ad.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ExitPanel.SetActive(true);
                
                // Fallback order on Escape: Heyzap video, then Heyzap interstitial, then the
                // Google interstitial, which is requested again right after so another one loads
                // for the next time.
                if(HZVideoAd.IsAvailable())
                {
                    HZVideoAd.Show();
                }
                 else if(HZInterstitialAd.IsAvailable())
                 {
                    HZInterstitialAd.Show();
                 }
                else
                {
                    GoogleMobileAdsDemoScript.instance.ShowInterstitial();

                    GoogleMobileAdsDemoScript.instance.RequestInterstitial();

                }
                
            }
            
        }
  



    }


    // Rewarded Video Methods 
    public void BtnVideoClick()
    {

        // Clearing isShown lets adReward pay for this new view.
        PlayerPrefs.SetInt("CashRewarded", 0);
        isShown = false;
        if (Advertisement.IsReady(placementID))
        {
            
    
            Advertisement.Show(placementID, new ShowOptions
            {
                resultCallback = HandleShowResult
            });
        }

        else if (rewardBasedVideo.IsLoaded())
        {
            // Nothing in this method pays for this path; CallRewardAds starts the same payout.
            rewardBasedVideo.Show();
        }

    }

    public void CallRewardAds()
    {
        StartCoroutine(adReward());

    }


    public IEnumerator adReward()
    {

        // Adds 5000 while isShown is false, updates the text at once, shows the message for two
        // seconds, then marks the reward taken.
        if (!isShown)
        {
            WatchVideoBtn.SetActive(false);

            PlayerPrefs.SetFloat("TotalCash", PlayerPrefs.GetFloat("TotalCash") + 5000);


            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);


            TotalCash.text = PlayerPrefs.GetFloat("TotalCash").ToString();

            CongoTxt.enabled = true;



            CongoTxt.text = "Congratulations!! You've got 5000 Points";

            yield return new WaitForSeconds(2f);

            CongoTxt.text = string.Empty;

            isShown = true;
        }
    }

 
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished view pays; skipped and failed views just log.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                StartCoroutine(adReward());
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }



}
