/*
 * Routes every in-game button by name, picking the branch from whichever overlay is active (pause,
 * game over, level up, or none), and drives the GameManager object through SendMessage to show or
 * hide menu index 1. Each path that leaves a frozen overlay sets time scale back to 1 before
 * loading a scene, because time scale carries over into the loaded scene.
 */
using UnityEngine;

public class GameUIController : MonoBehaviour {

	public AudioSource btnSound;

	private MenuManager menu;

	// Use this for initialization
	void Start () {

	}

	
	//BUTTON CONTROL

	public void BtnControl(string btnName)

	{

		// Find returns only active objects, so the first overlay found wins and the later ones are
		// not checked.
		if(GameObject.Find("PauseMenu"))
		{

			if(btnName=="Resume")
			{
				
				// The click sound plays only when the sound preference is 1, as SoundController
				// stores it.
				if(PlayerPrefs.GetInt("sound")==1)
					btnSound.Play();
				
				GameObject.Find("GameManager").SendMessage("UnLoadMenu",1);
				
				Time.timeScale=1;
				
				
			}

			else if(btnName=="Retry")
			{

				if(PlayerPrefs.GetInt("sound")==1)
					btnSound.Play();

				Time.timeScale=1;

				GameObject.Find("GameManager").SendMessage("UnLoadMenu",1);

				// Reloading the current scene index restarts the level with the same Levelup
				// waves.
				Application.LoadLevelAsync(Application.loadedLevel);
				
			}

			else if(btnName=="Main")
			{

				if(PlayerPrefs.GetInt("sound")==1)
					btnSound.Play();
				
				Time.timeScale=1;

				GameObject.Find("GameManager").SendMessage("UnLoadMenu",1);

				Application.LoadLevelAsync(0);
				
			}
		}


		else if(GameObject.Find("GameOver"))
		{
			
			if(btnName=="Retry")
			{

				if(PlayerPrefs.GetInt("sound")==1)
					btnSound.Play();

				Time.timeScale=1;

				GameObject.Find("GameManager").SendMessage("UnLoadMenu",1);
				
				Application.LoadLevelAsync(Application.loadedLevel);
				
			}
			
			else if(btnName=="Main")
			{

				if(PlayerPrefs.GetInt("sound")==1)
					btnSound.Play();
				
				Time.timeScale=1;

				Application.LoadLevel("MainMenu");
				
			}
		}

		else if(GameObject.Find("LevelUp"))//LEVEL UP BUTTON
		{
			Debug.Log("Level complete");

			if(btnName=="Next")
			{

				if(PlayerPrefs.GetInt("sound")==1)
					btnSound.Play();

				Time.timeScale=1;

				// Levelup 6 is the last: Next returns to scene 0. Before it, Next raises Levelup
				// and plays the level again with the next waves.
				if(PlayerPrefs.GetInt("Levelup")==6)
				{
					Application.LoadLevel(0);
				}
				else
				{
					// Example: Levelup 2 becomes 3 and the same scene reloads, so GameManagerS
					// then expects 15 kills.
					PlayerPrefs.SetInt("Levelup",PlayerPrefs.GetInt("Levelup")+1);

					Application.LoadLevelAsync(Application.loadedLevel);
				}
			}


			else if(btnName=="Main")
			{

				if(PlayerPrefs.GetInt("sound")==1)
					btnSound.Play();

				Debug.Log("main button press");
				Time.timeScale=1;

				Application.LoadLevel("MainMenu");
				
			}

			//Retry

			else if(btnName=="Retrys")
			{

				if(PlayerPrefs.GetInt("sound")==1)
					btnSound.Play();
				;
				Time.timeScale=1;
				
				GameObject.Find("GameManager").SendMessage("UnLoadMenu",1);
				
				Application.LoadLevelAsync(Application.loadedLevel);
				
			}

		}

		else
		{
			// With no overlay active, any button plays the click sound before its name is checked.
			if(PlayerPrefs.GetInt("sound")==1)
				btnSound.Play();

			//PauseMenu

			if(btnName=="Pause")
			{
				if(GameObject.Find("PauseMenu") || GameObject.Find("LevelUp") || GameObject.Find("GameOver"))//don t press pause if game over or menu loadsd
					return;

				
				GameObject.Find("GameManager").SendMessage("LoadMenu",1);
				
				// Pausing freezes time, and Resume in the pause branch sets it back to 1.
				Time.timeScale=0;
				
				
			}
		}
	}		

	
}
