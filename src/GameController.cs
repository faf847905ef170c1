/*
 * Runs one hunting level. Start reads the saved level and animal choice from PlayerPrefs, sets the
 * time limit, kill target and cash reward, activates a slice of that animal's objects and starts
 * the ad services. Update counts the timer down, refreshes the HUD and hides the player while a
 * pause, complete or fail menu exists or after game over. It also starts one end coroutine when
 * time runs out, isAttack is raised or targetCounter reaches gameTarget. This class never raises
 * isAttack, ishit or targetCounter itself. The end coroutines store LevelCash and swap MenuManager
 * menus.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GoogleMobileAds.Common;
using GoogleMobileAds.Api;

public class GameController : MonoBehaviour
{
	public GameObject hitText;
	public bool ishit;
	public Text target;
	public Text timer;
	public Text hint;

	public string animalName;

	private string timerText = string.Empty;
	private float gameTime;
	private float gameTarget;

	private float levelTime;
	private float levelcash;

	public int targetCounter;

	private MenuManager menu;
	private int startPoint;
	private int endPoint;
	public bool isAttack;

	public bool isGameOver;
	public bool isLevelComplete;

	public GameObject[] Stag;
	public GameObject[] Bear;
	public GameObject[] Boar;
	public GameObject[] Wolf;
	public GameObject[] Fox;
	public GameObject[] Rhino;
	public Image hit;
	public AudioClip[] attack;
	public GameObject player;
	public GameObject ActionCam;

	void Start () 
	{
		PlayerPrefs.SetInt("isNext", 0);

		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);

		GoogleMobileAdsDemoScript.instance.RequestInterstitial();
		GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo();

		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
		Heyzap.HZVideoAd.Fetch();
		Heyzap.HZInterstitialAd.Fetch();

		player.SetActive (true);
		isGameOver = false;
		isLevelComplete = false;
		// Restores scaled time, which both the countdown in Update and every WaitForSeconds in the
		// coroutines depend on.
		Time.timeScale = 1;
		targetCounter = 0;
		ActionCam.SetActive (
			true);
		// GameObject.Find only sees active objects, and GetComponent on its null result throws, so
		// MenuManager must be active when the scene starts.
		menu = GameObject.Find ("MenuManager").GetComponent<MenuManager>();


		// Only levels 0–7 are configured. Any other value leaves gameTime, gameTarget and
		// levelcash at 0 and both points at 0, so Update ends the game on its first frame.
		if (PlayerPrefs.GetInt ("LevelLoaded") == 0) {
			startPoint = 0;
			endPoint = 1;

			gameTime = 30;
			gameTarget = 2;
			levelcash = 800;
		} else if (PlayerPrefs.GetInt ("LevelLoaded") == 1) {
			startPoint = 2;
			endPoint = 4;

			gameTime = 60;
			gameTarget = 3;
			levelcash = 1000;
		} else if (PlayerPrefs.GetInt ("LevelLoaded") == 2) {
			startPoint = 4;
			endPoint = 6;

			gameTime = 45;
			gameTarget = 3;
			levelcash = 1500;
		} else if (PlayerPrefs.GetInt ("LevelLoaded") == 3) {
			startPoint = 2;
			endPoint = 5;

			gameTime = 75;
			gameTarget = 4;
			levelcash = 2000;
		} else if (PlayerPrefs.GetInt ("LevelLoaded") == 4) {
			startPoint = 4;
			endPoint = 7;

			gameTime = 60;
			gameTarget = 4;
			levelcash = 2500;
		} else if (PlayerPrefs.GetInt ("LevelLoaded") == 5) {
			startPoint = 2;
			endPoint = 6;

			gameTime = 100;
			gameTarget = 5;
			levelcash = 3000;
		} else if (PlayerPrefs.GetInt ("LevelLoaded") == 6) {
			startPoint = 3;
			endPoint = 7;

			gameTime = 90;
			gameTarget = 5;
			levelcash = 4000;
		}else if (PlayerPrefs.GetInt ("LevelLoaded") == 7) {
			startPoint = 4;
			endPoint = 9;

			gameTime = 90;
			gameTarget = 6;
			levelcash = 5000;
		}

		// SelectAnimal values 1–6 pick an array. Any other value activates nothing and keeps the
		// inspector's animalName.
		if (PlayerPrefs.GetInt ("SelectAnimal") == 1) {
			animalName = "Stag";
			// Both bounds are inclusive. For example, level 2 activates indices 4, 5 and 6, and
			// level 7 needs at least ten entries in the array.
			for (int i = startPoint; i <= endPoint; i++) {
				Stag [i].SetActive (true);
			}
		} else if (PlayerPrefs.GetInt ("SelectAnimal") == 2) {
			animalName = "Bear";
			for (int i = startPoint; i <= endPoint; i++) {
				Bear [i].SetActive (true);
			}
		} else if (PlayerPrefs.GetInt ("SelectAnimal") == 3) {
			animalName = "Boar";
			for (int i = startPoint; i <= endPoint; i++) {
				Boar [i].SetActive (true);
			}
		} else if (PlayerPrefs.GetInt ("SelectAnimal") == 4) {
			animalName = "Wolf";
			for (int i = startPoint; i <= endPoint; i++) {
				Wolf [i].SetActive (true);
			}
		} else if (PlayerPrefs.GetInt ("SelectAnimal") == 5) {
			animalName = "Fox";
			for (int i = startPoint; i <= endPoint; i++) {
				Fox [i].SetActive (true);
			}
		} else if (PlayerPrefs.GetInt ("SelectAnimal") == 6) {
			animalName = "Rhino";
			for (int i = startPoint; i <= endPoint; i++) {
				Rhino [i].SetActive (true);
			}
		}
	}

	void Update () 
	{
		// These menus are detected by name every frame, so any active object with one of these
		// names hides the player.
		if ( GameObject.Find ("Pause_Menu") || GameObject.Find ("LevelComplete_Menu") || GameObject.Find ("LevelFail_Menu"))
		{
			player.SetActive (false);
		} else if (isGameOver == true) {
			player.SetActive (false);
		} else {
			player.SetActive (true);
		}

		if (gameTime >= 0) 
		{
			// Example: with gameTime 75.4, minutes is 1 and seconds is 15, which shows "01:15".
			// The text uses the value from before this frame's decrement.
			int minutes = Mathf.FloorToInt (gameTime / 60f);
			int seconds = Mathf.FloorToInt (gameTime - minutes * 60);

			gameTime -= Time.deltaTime;

			timerText = string.Format ("{00:00}:{01:00}", minutes, seconds);
			timer.text = timerText.ToString ();
		}

		target.text = targetCounter + " / " + gameTarget;

		// The flag is cleared at once, so each hit starts exactly one Wait. A second hit within 2
		// s starts another, and the first one's hide ends the display early.
		if (ishit == true) 
		{
			ishit = false;
			StartCoroutine (Wait ());
		}

		// The guards make game over fire once. Setting isGameOver before the target check also
		// stops a same-frame level complete.
		if ((gameTime <= 0 || isAttack == true)) 
		{
			if (GameObject.Find ("Pause_Menu") || GameObject.Find ("LevelComplete_Menu") || GameObject.Find ("LevelFail_Menu")) {
				return;
			} else if (isGameOver == true || isLevelComplete == true) {
				return;
			} 

			if (isAttack == true) {
				hit.enabled = true;
			}

			isGameOver = true;
			StartCoroutine(WaitGameOver ());

		}

		// Only an exact match triggers this; the int counter is compared to the float target.
		if (targetCounter == gameTarget) 
		{
			if (GameObject.Find ("Pause_Menu") || GameObject.Find ("LevelComplete_Menu") || GameObject.Find ("LevelFail_Menu")) {
				return;
			} else if (isLevelComplete == true || isGameOver == true) {
				return;
			} 

			isLevelComplete = true;
			StartCoroutine(WaitLevelComplete ());

		}
	}

	IEnumerator Wait()
	{
		hitText.SetActive (true);
		yield return new WaitForSeconds (2);	
		hitText.SetActive (false);
		ishit = false;
	}

	IEnumerator WaitHint()
	{
		hitText.SetActive (true);
		yield return new WaitForSeconds (2);	
		hitText.SetActive (false);
		ishit = false;
		ActionCam.SetActive (false);
	}

	/// <summary>
	/// attack needs six clips, indexed SelectAnimal − 1. A failed level always records a
	/// consolation LevelCash of 500.
	/// </summary>
	IEnumerator WaitGameOver()
	{
		if (PlayerPrefs.GetInt ("SelectAnimal") == 1) {
			animalName = "Stag";
			GetComponent<AudioSource> ().PlayOneShot (attack[0]);
		} else if (PlayerPrefs.GetInt ("SelectAnimal") == 2) {
			animalName = "Bear";
			GetComponent<AudioSource> ().PlayOneShot (attack[1]);
		} else if (PlayerPrefs.GetInt ("SelectAnimal") == 3) {
			animalName = "Boar";
			GetComponent<AudioSource> ().PlayOneShot (attack[2]);
		} else if (PlayerPrefs.GetInt ("SelectAnimal") == 4) {
			animalName = "Wolf";
			GetComponent<AudioSource> ().PlayOneShot (attack[3]);
		} else if (PlayerPrefs.GetInt ("SelectAnimal") == 5) {
			animalName = "Fox";
			GetComponent<AudioSource> ().PlayOneShot (attack[4]);
		} else if (PlayerPrefs.GetInt ("SelectAnimal") == 6) {
			animalName = "Rhino";
			GetComponent<AudioSource> ().PlayOneShot (attack[5]);
		}

		PlayerPrefs.SetFloat ("LevelCash", 500);

		yield return new WaitForSeconds (1);
		hit.enabled = false;


		// Shows a Unity ad if one is loaded; otherwise it falls back to the Google interstitial
		// requested in Start.
		if (Advertisement.IsReady ()) 
		{
			Advertisement.Show ();
		} else {
			GoogleMobileAdsDemoScript.instance.ShowInterstitial ();
		}
		yield return new WaitForSeconds (1);
		// Shows menu 1 and removes menu 3. The same 3 is removed on level complete.
		menu.LoadMenu (1);
		menu.UnLoadMenu (3);
	}

	IEnumerator WaitLevelComplete()
	{
		

		yield return new WaitForSeconds (2);

		GoogleMobileAdsDemoScript.instance.ShowInterstitial ();
		yield return new WaitForSeconds (1);
		PlayerPrefs.SetFloat ("LevelCash", levelcash);
		ActionCam.SetActive (false);
		menu.LoadMenu (2);
		menu.UnLoadMenu (3);
		// Example: SelectAnimal 2 on level 3 writes key "2_Level_4" = 1, flagging the following
		// level for that animal.
		int curlevel = PlayerPrefs.GetInt ("LevelLoaded") + 1;
		PlayerPrefs.SetInt ((PlayerPrefs.GetInt ("SelectAnimal"))+ "_Level_"+curlevel, 1);
		yield return new WaitForSeconds (1);

		Debug.Log ("ccc" + PlayerPrefs.GetInt (PlayerPrefs.GetInt ("SelectAnimal") + "_Level"));
	}
}
