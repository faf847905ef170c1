/*
 * Handles every UI button by name, and decides what a name means from which menu object is present
 * in the scene. Pause, retry, next and main-menu actions reset Time.timeScale, swap MenuManager
 * menus by index, often show an interstitial from the first ad network that has one ready, and
 * load a scene. Level progress is kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;
using Heyzap;
using UnityEngine.Advertisements;

public class UIController : MonoBehaviour {
	
	public  AudioSource btnSound;
	private MenuManager menu;
	
	private void Start () 
	{
        GoogleMobileAdsDemoScript.instance.RequestInterstitial();
		// Needs a scene object named MenuManager, and the menu indices used below refer to it.
		menu = GameObject.Find("MenuManager").GetComponent<MenuManager>(); 
	}
	
	/// <summary>
	/// The three menu checks are separate ifs, and the final else pairs only with the
	/// LevelComplete_Menu check. So it also runs after the Pause_Menu and LevelFail_Menu blocks,
	/// and it plays the click again for any name.
	/// </summary>
	public void BtnControl(string btnName)
	{
		if(GameObject.Find("Pause_Menu"))
		{
			if(btnName == "Resume"){
				if(PlayerPrefs.GetInt("sound")==1){
					btnSound.Play();
				}
				
				menu.UnLoadMenu(0);
				menu.LoadMenu(3);
				// Undoes the Pause branch, which swaps menu 3 for menu 0 and sets timeScale to 0.
				Time.timeScale = 1;
			}
			else if(btnName == "Retry")
			{
				if(PlayerPrefs.GetInt("sound")==1){
					btnSound.Play();
				}
				
				// timeScale survives a scene load, so it is restored before leaving a paused
				// state.
				Time.timeScale = 1;
				menu.UnLoadMenu(0);

                // Shows at most one ad: the first network in this order that reports one ready.
                if (HZVideoAd.IsAvailable())
                    HZVideoAd.Show();
                else if (HZInterstitialAd.IsAvailable())
                    HZInterstitialAd.Show();
                else if (Chartboost.hasInterstitial(CBLocation.Default))
                    Chartboost.showInterstitial(CBLocation.Default);
                else if (AppLovin.HasPreloadedInterstitial())
                    AppLovin.ShowInterstitial();

                Application.LoadLevelAsync("GamePlay");
               
			}
			else if(btnName == "Main"){
				if(PlayerPrefs.GetInt("sound")==1){
					btnSound.Play();
				}
				Time.timeScale = 1;
				menu.UnLoadMenu(0);
                Application.LoadLevelAsync(0);
            }
		}
		
		if(GameObject.Find("LevelFail_Menu"))
		{
			if(btnName == "Retry")
			{
				if(PlayerPrefs.GetInt("sound")==1){
					btnSound.Play();
				}
                Time.timeScale = 1;
                menu.UnLoadMenu(1);

                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (HZVideoAd.IsAvailable())
                    HZVideoAd.Show();
                else if (HZInterstitialAd.IsAvailable())
                    HZInterstitialAd.Show();
                else if (AppLovin.HasPreloadedInterstitial())
                    AppLovin.ShowInterstitial();
                else if (Chartboost.hasInterstitial(CBLocation.Default))
                    Chartboost.showInterstitial(CBLocation.Default);
				Application.LoadLevelAsync("GamePlay");
			}
			else if(btnName == "Main"){
				if(PlayerPrefs.GetInt("sound")==1){
					btnSound.Play();
				}
				
				Time.timeScale = 1;
				Application.LoadLevel("MainMenu");
			}
		}

		
		if(GameObject.Find("LevelComplete_Menu"))
		{
			if(btnName == "Next")
			{
				if(PlayerPrefs.GetInt("sound")==1){
					btnSound.Play();
				}
				// After level 7 this returns to scene 0. Otherwise LevelLoaded is raised by one
				// (for example, 3 becomes 4) and the hint scene loads.
				if(PlayerPrefs.GetInt("LevelLoaded") == 7)
				{
					Application.LoadLevel(0);
				}
				else
				{
					PlayerPrefs.SetInt("isNext",1);
					Time.timeScale = 1;
                    if (Advertisement.IsReady())
                    {
                        Advertisement.Show();
                    }
                    else if (HZVideoAd.IsAvailable())
                        HZVideoAd.Show();
                    else if (HZInterstitialAd.IsAvailable())
                        HZInterstitialAd.Show();
                    else if (AppLovin.HasPreloadedInterstitial())
                        AppLovin.ShowInterstitial();
                    else if (Chartboost.hasInterstitial(CBLocation.Default))
                        Chartboost.showInterstitial(CBLocation.Default);
					PlayerPrefs.SetInt("LevelLoaded",PlayerPrefs.GetInt("LevelLoaded")+1);
					Application.LoadLevel("hint");
				}
			}
			else if(btnName == "Main"){
				if(PlayerPrefs.GetInt("sound")==1){
					btnSound.Play();
				}
				Time.timeScale = 1;
				Application.LoadLevel("MainMenu");
			}

			else if(btnName == "Retry"){
				if(PlayerPrefs.GetInt("sound")==1){
					btnSound.Play();
				}
				Time.timeScale = 1;
				Application.LoadLevelAsync("GamePlay");
				
			}
		}
		else
		{
			if(PlayerPrefs.GetInt("sound")==1){
				btnSound.Play();
			}
			
			if(btnName == "Start")
			{
				StartCoroutine(StartGame());
			}
			else if(btnName == "Pause")
			{
				// Ignores Pause while any menu is open, so menus don't stack.
				if(GameObject.Find("Pause_Menu") || GameObject.Find("LevelComplete_Menu") || GameObject.Find("LevelFail_Menu"))
				{
					return;
				}
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else
                {
                    GoogleMobileAdsDemoScript.instance.ShowInterstitial();
                    // Requests a fresh interstitial after showing one; Start requests the first.
                    GoogleMobileAdsDemoScript.instance.RequestInterstitial(); 
                }
                menu.LoadMenu(0);
                menu.UnLoadMenu(3);
                // Freezes scaled time; Resume, Retry and Main set it back to 1.
                Time.timeScale = 0;
            }
        }
	}
	
	public IEnumerator StartGame()
	{
		menu.LoadMenu(4);
		// These waits use scaled time and would not finish while timeScale is 0.
		yield return new WaitForSeconds(1);
        GoogleMobileAdsDemoScript.instance.ShowInterstitial(); 
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("GamePlay");
	}

    
}
