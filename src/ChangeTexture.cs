/*
 * Drives a character-selection screen: the arrow buttons move a ring of animals and step an index,
 * and the Buy, Select, Selected and Play controls are switched from per-animal ownership flags and
 * the stored choice, all kept in PlayerPrefs. Cash is held in PlayerPrefs under TotalCash; buying
 * subtracts a price from RequiredCashForAnimals, and a finished Unity Ads rewarded video adds
 * 5000. Start must run first, since it seeds the defaults (first animal owned and selected),
 * starts the ad SDKs and sets the first button state. Update then redraws the cash each frame and
 * shows the video button only while a rewarded ad can play.
 */
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;
using GoogleMobileAds.Api;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChangeTexture : MonoBehaviour {

    /// <summary>
    /// Google Mobile Ads rewarded video, tried only when the Unity Ads placement is not ready.
    /// </summary>
    RewardBasedVideoAd rewardBasedVideo;

    public string placementID = "rewardedVideo";
    /// <summary>
    /// Index into Animalss of the animal now shown; Change wraps it in both directions.
    /// </summary>
    int animalIndex;
    /// <summary>
    /// Price per animal, indexed the same as Animalss and compared against the TotalCash preference
    /// when buying.
    /// </summary>
    public int[] RequiredCashForAnimals;
    public GameObject BtnVideoad;
    public GameObject Right, Left, Select, Buy, Selected, RequiredCashImage, WatchVideoBtn;
    public GameObject PlayBtn, SorryDialog;
    public Text CongoTxt;

    public Text TotalCash;
    public static float totalCash;
    public Text RequiredCash,NoteText;
    public AudioSource ClickSound,BGS;
    public AudioClip[] ClickSounds;
    public bool isReady;
    public ControlMovement[] Animalss;

    void Awake()
    {
          
    }
    void Start()
    {
        PlayerPrefs.SetInt("CashRewarded", 0);
        rewardBasedVideo = RewardBasedVideoAd.Instance;
       
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        Chartboost.cacheInterstitial(CBLocation.Default);
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo();

            // SelectAnimal stores the chosen index plus one, so 0 means nothing chosen yet; it
            // then defaults to 1, the first animal.
            if (PlayerPrefs.GetInt("SelectAnimal") == 0)
            {
              PlayerPrefs.SetInt("SelectAnimal", 1);
            }
        
        Time.timeScale = 1;
        #region DisableUI
        isReady = false;
        #endregion
        if (PlayerPrefs.GetInt("music") == 1)
        {
            BGS.Play();
        }
        // The first animal is always marked owned, so index 0 never shows a price.
        PlayerPrefs.SetInt("RobotStatus" + 0, 1);
        placementID = "rewardedVideo";
        #region raychecker
        Debug.Log(Animalss.Length+string.Empty);
        #endregion
        totalCash = PlayerPrefs.GetFloat("TotalCash", 0);
        TotalCash.text = totalCash.ToString();
        

        // The screen starts at index 0, so Selected and Play show here only when the first animal
        // is the stored choice.
        if (PlayerPrefs.GetInt("SelectAnimal") == 1)
        {
            Select.SetActive(false);
            Selected.SetActive(true);
            PlayBtn.SetActive(true);

        }
        else
        {
            Select.SetActive(true);
            Selected.SetActive(false);
            PlayBtn.SetActive(false);
        }
        RequiredCash.text = "0";
        Buy.SetActive(false);
        RequiredCashImage.SetActive(false);
        animalIndex = 0;
        HZVideoAd.Fetch();
        HZInterstitialAd.Fetch();
        AppLovin.PreloadInterstitial();
    }

    

    // Update is called once per frame
    void Update()
    {
        Application.targetFrameRate = 50;
        TotalCash.text = PlayerPrefs.GetFloat("TotalCash").ToString();

        // The video button is shown whenever either rewarded source can play, in the same order
        // BtnVideoClick tries them.
        if (Advertisement.IsReady(placementID)) // Then show ad...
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

    }
    /// <summary>
    /// name is "left" or "right"; any other value skips the move and only refreshes the buttons for
    /// the current index. Every animal is moved along its waypoints, then the index wraps: with 4
    /// animals, left from 0 gives 3 and right from 3 gives 0.
    /// </summary>
    public void Change(string name)
    {
        if (name == "left")
        {
           
            StartCoroutine(Waitleft());
            ButtonClick(ClickSounds[0]);
            for (int i = 0; i < Animalss.Length; i++)
            {
                Animalss[i].MoveFwd();
            }
            if (animalIndex == 0)
            {
                animalIndex = (Animalss.Length) - 1;
            }
            else
            {
                animalIndex--;
            }


        }
        else if (name == "right")
        {
            StartCoroutine(WaitRight());
            for (int i = 0; i < Animalss.Length; i++)
            {
                Animalss[i].MoveBack();
            }
            ButtonClick(ClickSounds[0]);
            if (animalIndex == Animalss.Length - 1)
            {
                animalIndex = 0;
            }
            else
            {
                animalIndex++;
            }

        }

        // A RobotStatus of 0 for this index means not owned, so Buy and the price are shown;
        // otherwise only Select.
        if (PlayerPrefs.GetInt("RobotStatus" + animalIndex) == 0)
        {
            Buy.SetActive(true);
            Select.SetActive(false);
            Selected.SetActive(false);
            RequiredCashImage.SetActive(true);
            PlayBtn.SetActive(false);
            RequiredCash.text = RequiredCashForAnimals[animalIndex].ToString();
        }
        else
        {
            Buy.SetActive(false);
            Select.SetActive(true);
            Selected.SetActive(false);
            RequiredCashImage.SetActive(false);
            PlayBtn.SetActive(false);
        }
        // Runs last so the stored choice overrides both cases above; SelectAnimal 3 marks index 2
        // as Selected and enables Play.
        if (animalIndex == PlayerPrefs.GetInt("SelectAnimal") - 1)
        {
            Buy.SetActive(false);
            Select.SetActive(false);
            Selected.SetActive(true);
            PlayBtn.SetActive(true);
        }
        Debug.Log(animalIndex+"AnimalNumber");
    }
    /// <summary>
    /// Hides the right arrow for 3 seconds after a press, then shows it again; Waitleft does the
    /// same for the left arrow.
    /// </summary>
    IEnumerator WaitRight()
    {
        Right.SetActive(false);
        yield return new WaitForSeconds(3.0f);
        Right.SetActive(true);
    }
    IEnumerator Waitleft()
    {

        Left.SetActive(false);
        yield return new WaitForSeconds(3.0f);
        Left.SetActive(true);
    }
    public void BtnAction(string btnName)
    {
        if (btnName == "Select")
        {

            ButtonClick(ClickSounds[0]);
            // Stored as index plus one, matching the checks in Start and Change.
            PlayerPrefs.SetInt("SelectAnimal", animalIndex + 1);
            Buy.SetActive(false);
            Select.SetActive(false);
            Selected.SetActive(true);
            PlayBtn.SetActive(true);
        }
        else if (btnName == "Buy")
        {
            ButtonClick(ClickSounds[0]);
            totalCash = PlayerPrefs.GetFloat("TotalCash");
            // Checked against the stored cash: with 12000 saved and a price of 10000, 2000 remains
            // and the animal is marked owned. Selected and Play stay hidden until Select is
            // pressed.
            if (totalCash >= RequiredCashForAnimals[animalIndex])
            {
                PlayerPrefs.SetFloat("TotalCash",PlayerPrefs.GetFloat("TotalCash")- RequiredCashForAnimals[animalIndex]);
                TotalCash.text = PlayerPrefs.GetFloat("TotalCash").ToString();
                PlayerPrefs.SetInt("RobotStatus" + animalIndex, 1);
                Buy.SetActive(false);
                Select.SetActive(true);
            }
            else
            {
                StartCoroutine(ErrorMessageWait());
            }
        }
        else if (btnName == "back")
        {
            ButtonClick(ClickSounds[0]);
            SceneManager.LoadScene("MainMenu");
        }
        else if (btnName == "proceed")
        {
            ButtonClick(ClickSounds[0]);
            // Shows at most one ad, trying each network in turn; the scene load below runs whether
            // or not an ad was shown.
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            else
            {
                if (HZVideoAd.IsAvailable())
                {

                    HZVideoAd.Show();

                }
                else if (HZInterstitialAd.IsAvailable())
                {
                    HZInterstitialAd.Show();
                }
                else if (AppLovin.HasPreloadedInterstitial())
                {
                    AppLovin.ShowInterstitial();
                }
                else if (Chartboost.hasInterstitial(CBLocation.Default))
                {
                    Chartboost.showInterstitial(CBLocation.Default);


                }

            }
            PlayerPrefs.SetInt("Levelselection", 1);
            SceneManager.LoadScene("SelectLevel");
        }
    }
    /// <summary>
    /// The Unity Ads path reports back through HandleShowResult, which grants the reward only when
    /// the video finished.
    /// </summary>
    public void BtnVideoClick()
    {
        ButtonClick(ClickSounds[0]);
        PlayerPrefs.SetInt("CashRewarded", 0);
        if (Advertisement.IsReady(placementID)) // Then show ad...
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show(placementID, options);
        }
        else if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();

        }
    }
    /// <summary>
    /// Adds 5000 to the stored cash, hides the video button, shows the message and clears its text
    /// after 2 seconds.
    /// </summary>
    public IEnumerator adReward()
    {
        BtnVideoad.SetActive(false);
        PlayerPrefs.SetFloat("TotalCash", PlayerPrefs.GetFloat("TotalCash")+ 5000);
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        TotalCash.text = PlayerPrefs.GetFloat("TotalCash").ToString();
        CongoTxt.enabled = true;
        CongoTxt.text = "Congratulations!! You've got 5000 Points";
        yield return new WaitForSeconds(2.0f);
        CongoTxt.text = string.Empty;
    }
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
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
    public void SorryBack()
    {
        ButtonClick(ClickSounds[0]);
        SorryDialog.SetActive(false);
    }
    /// <summary>
    /// Opens the insufficient-cash dialog; in this code only SorryBack closes it again.
    /// </summary>
    IEnumerator ErrorMessageWait()
    {
           SorryDialog.SetActive(true);
        yield return new WaitForSeconds(1.0f);
  
    }
    /// <summary>
    /// Plays the clip only when the sound preference is 1.
    /// </summary>
    public void ButtonClick(AudioClip buttonsound)
    {
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            ClickSound.PlayOneShot(buttonsound);
        }
    }
}
