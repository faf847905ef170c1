/*
 * Runs level select: buttons unlock from per-animal preference keys. Choosing a level shows a
 * loading image and an interstitial, then fills a loading bar before LevelLoading stores the level
 * in LevelLoaded and opens the Hint scene. The level travels through curLevelNum, and the Loading
 * flag keeps the bar chain running.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {

	int num;
	public AudioSource btnSound;
	private Button myButton;

	private MenuManager menu;

	public Button[] btnLevel;

	public GameObject LoadingImage;

	public GameObject LoadingScreen;

	public Slider LoadingSlider;

	public bool Loading;

	int curLevelNum;

	
	void Awake () {

		if(gameObject.GetComponent<Button>())
		{
			myButton = this.GetComponent<Button>();
			// The host button's name must parse as a whole number, or Int32.Parse throws.
			num = System.Int32.Parse(this.myButton.name);
		}
	}
	
	// Use this for initialization
	void Start () {

		Loading = false;

		if(!Loading)
			 LoadingScreen.SetActive(false);

		// Level 0 of the current animal is always unlocked; button i is enabled when
		// "<animal>_Level_i" is 1, e.g. animal 2, button 1 reads "2_Level_1".
		PlayerPrefs.SetInt(PlayerPrefs.GetInt("SelectAnimal")+"_Level_0",1);

		GoogleMobileAdsDemoScript.instance.RequestInterstitial(); 
		
		Time.timeScale=1;

		for(int i=0;i<= btnLevel.Length-1; i++)
		{

			if(PlayerPrefs.GetInt(PlayerPrefs.GetInt("SelectAnimal")+"_Level_"+i)==1)
			{
				btnLevel[i].interactable=true;
			}
			else
			{
				btnLevel[i].interactable=false;
			}
		}

	}


	// Update is called once per frame
	void Update () {




	}
	
	public void LevelLoad(int level)
	{

		StartCoroutine( LevelLoadEnum(level));
		
	}

	public void IsLevelLoad(int LevelNum)
	{
		
		StartCoroutine( LevelLoading(LevelNum));
	}

	public IEnumerator LevelLoading(int LevelNum)
	{

		yield return new WaitForSeconds(2f);
		
		PlayerPrefs.SetInt("LevelLoaded",LevelNum);
		
		SceneManager.LoadScene("Hint");
	}


	public void LoadingDelay()
	{

		StartCoroutine(EnumLoadingDelay());

	}

	/// <summary>
	/// Each pass waits, adds a frame's deltaTime and restarts itself until the bar is full, then
	/// hands off the level once. A fresh random 1, 2 or 3 is drawn each pass, and a value within
	/// 0.05 above it adds a half-second pause.
	/// </summary>
	public IEnumerator EnumLoadingDelay()
	{
		if(Loading)
		{
			if(LoadingSlider.value<LoadingSlider.maxValue)
			{

			
			int rand =  Random.Range(1,4);



			yield return new WaitForSeconds(0.005f);
			
			LoadingSlider.value+=Time.deltaTime;


			if(LoadingSlider.value>=rand && LoadingSlider.value<=rand+0.05f){

				yield return new WaitForSeconds(0.5f);
			}
			

			LoadingDelay();
		}
			
		 else if(LoadingSlider.value>=LoadingSlider.maxValue)
		{
			if(!Application.isLoadingLevel)
			{

				IsLevelLoad(curLevelNum);

				Loading=false;
			}
		}
		}

	}


	public IEnumerator LevelLoadEnum(int LevelNum)
	{
		LoadingImage.SetActive(true);
		
		yield return new WaitForSeconds(1.5f);
		
		GoogleMobileAdsDemoScript.instance.ShowInterstitial(); 
		
		yield return new WaitForSeconds(.5f);



		curLevelNum=LevelNum;

		Loading=true;

		LoadingDelay();


		if(Loading)
		{
			LoadingImage.SetActive(false);
			LoadingScreen.SetActive(true);
		}

	}	
	
	public void BtnBack()
	{
		if(PlayerPrefs.GetInt("sound")==1)
			btnSound.Play();
		Application.LoadLevel("MainMenu");
	}

}
