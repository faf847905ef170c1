/*
 * Builds the pre-level briefing. It reads the level stored in LevelLoaded by LevelSelection to
 * pick a time limit, kill target and cash reward. It then reads the chosen animal to show its
 * model and name, and writes the objective sentence and reward into two texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintController : MonoBehaviour {
	
	public GameObject Stag;
	public GameObject Bear;
	public GameObject Boar;
	public GameObject Wolf;
	public GameObject Fox;
	public GameObject Rhino;

	public Text obj;
	public Text cash;

	
	public string animalName;

    float gameTime;

    float gameTarget;

    float levelCash;
	
	// Use this for initialization
	void Start () {

		// Time scale persists across scene loads, so it is reset here in case the previous screen
		// froze play.
		Time.timeScale = 1;

		// Levels 0 to 7 have entries; any other value leaves time, target and cash at 0.
		if(PlayerPrefs.GetInt("LevelLoaded")==0)
		{

			gameTime=30f;

			gameTarget=2f;

			levelCash=800f;
			
		}
		else if(PlayerPrefs.GetInt("LevelLoaded")==1)
		{
			
			gameTime=60f;
			
			gameTarget=3f;

			levelCash=1000f;
			
		}
		else if(PlayerPrefs.GetInt("LevelLoaded")==2)
		{
			
			gameTime=45f;
			
			gameTarget=3f;

			levelCash=1500f;
			
		}
		else if(PlayerPrefs.GetInt("LevelLoaded")==3)
		{
			
			gameTime=75f;
			
			gameTarget=4f;

			levelCash=2000f;
			
		}
		else if(PlayerPrefs.GetInt("LevelLoaded")==4)
		{
			
			gameTime=60f;
			
			gameTarget=4f;

			levelCash=2500f;
			
		}
		else if(PlayerPrefs.GetInt("LevelLoaded")==5)
		{
			
			gameTime=100f;
			
			gameTarget=5f;

			levelCash=3000f;
			
		}
		else if(PlayerPrefs.GetInt("LevelLoaded")==6)
		{
			
			gameTime=90f;
			
			gameTarget=5f;

			levelCash=4000f;
			
		}
		else if(PlayerPrefs.GetInt("LevelLoaded")==7)
		{
			
			gameTime=90f;
			
			gameTarget=6f;

			levelCash=5000f;
			
		}





		// Animals 1 to 6 each activate one model; for other values no model is activated and
		// animalName keeps its Inspector value.
		if(PlayerPrefs.GetInt("SelectAnimal")==1)
		{
			animalName="Stag";
			Stag.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("SelectAnimal")==2)
		{
			animalName="Bear";
			Bear.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("SelectAnimal")==3)
		{
			animalName="Boar";
			Boar.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("SelectAnimal")==4)
		{
			animalName="Wolf";
			Wolf.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("SelectAnimal")==5)
		{ 
			animalName="Fox";
			Fox.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("SelectAnimal")==6)
		{
			animalName="Rhino";
			Rhino.SetActive(true);
		}

		// Example: LevelLoaded 1 with animal 2 gives "Kill 3 Bear in 60 Sec. ", since whole floats
		// print without decimals.
		obj.text="Kill "+gameTarget+" "+animalName+" in "+gameTime+" Sec. ";

        cash.text = levelCash.ToString();

    }
	
	// Update is called once per frame
	void Update()
	{
	}
}
