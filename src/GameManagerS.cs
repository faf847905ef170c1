/*
 * Tracks health and kills during play and opens overlay menus from menues by index. Damage lowers
 * health and its slider, and below zero it opens menu 2 and freezes time. Kills add up until the
 * total for the stored Levelup is reached, which may raise the unlocked Level and, after a delay,
 * opens menu 3 with time frozen.
 */
using UnityEngine;
using System.Collections;

public class GameManagerS : MonoBehaviour {

    private int TotalEnemy;

    private int EnemyCounter;

    public UnityEngine.UI.Text total_kill_text;

    public float health=300f;

	public UnityEngine.UI.Slider PlayerHealth;

	public UnityEngine.UI.Slider EnemyHealth;

	public GameObject[] menues;


	// Use this for initialization
	void Start () {

		// A missing key reads as 0, so the unlocked Level starts at 2.
		if(PlayerPrefs.GetInt("Level")==0)
			PlayerPrefs.SetInt("Level",2);

	}
	
	// Update is called once per frame
	void Update () {



		if(Input.GetKeyDown(KeyCode.Escape))

		{
			
			if(GameObject.Find("MainMenu")|| Application.loadedLevelName=="MainMenu")
			{
				
				Application.Quit();
				
			}
		}
	}

	void CalculatePlayerHealth(float hp)
	{

		health-=hp;

		PlayerHealth.value-=hp;

		// Only a value strictly below zero counts: 300 damage leaves 0 and the player lives.
		if(health<0)
		{
			
			// Find sees only active objects, so with GameOver showing, the menu and ad are skipped
			// but time still freezes.
			if(!GameObject.Find("GameOver"))
			{
				GameObject.Find("GameManager").SendMessage("LoadMenu",2);

	            Instantiate(Resources.Load("HeyzapAds"));
			}

            Time.timeScale=0;

			Debug.Log("Player dead");
		}



	}
	
	public void LoadMenu(int index)
	{

		menues[index].SetActiveRecursively(true);

	}

	public void UnLoadMenu(int index)
	{
		menues[index].SetActiveRecursively(false);
		Time.timeScale=1;
	}


	/// <summary>
	/// Targets by Levelup: 0 needs 9 kills, 1 needs 12, 2 and 3 need 15, and 4 needs 18. Matches
	/// are exact, and other Levelup values reach no branch.
	/// </summary>
	public void EnemyCount(int enemy)
	{

		EnemyCounter+=enemy;

		Debug.Log("EnemyCounter == "+EnemyCounter);

		total_kill_text.text=EnemyCounter.ToString();



		if(PlayerPrefs.GetInt("Levelup")==0)
		{

			if(EnemyCounter==3)
			{
				Debug.Log("first way completed");
			}

			else if(EnemyCounter==6)
			{
				Debug.Log("second Wave");

			}
			else if(EnemyCounter==9)
			{
				EnemyCounter=0;
				PlayerPrefSet();
				StartCoroutine(Menu ());
			}

		}


		else if(PlayerPrefs.GetInt("Levelup")==1)
		{

			if(EnemyCounter==4)
			{
			}

			else if(EnemyCounter==8)
			{

			}
			else if(EnemyCounter==12)
			{
				EnemyCounter=0;
				PlayerPrefSet();
				StartCoroutine(Menu ());
			}

		}

		else if(PlayerPrefs.GetInt("Levelup")==2)
		{
			
			if(EnemyCounter==5)
			{
			}
			
			else if(EnemyCounter==10)
			{
				
			}
			else if(EnemyCounter==15)
			{
				EnemyCounter=0;
				PlayerPrefSet();
				StartCoroutine(Menu ());
			}
		}

		else if(PlayerPrefs.GetInt("Levelup")==3)
		{
			
			if(EnemyCounter==5)
			{
			}
			
			else if(EnemyCounter==10)
			{
				
			}
			else if(EnemyCounter==15)
			{
				EnemyCounter=0;
				PlayerPrefSet();
				StartCoroutine(Menu ());
			}
		}

		else if(PlayerPrefs.GetInt("Levelup")==4)
		{

			if(EnemyCounter==6)
			{
			}

			else if(EnemyCounter==12)
			{

			}
			else if(EnemyCounter==18)
			{
				EnemyCounter=0;
				PlayerPrefSet();
				StartCoroutine(Menu ());
			}
		}

	}


	void PlayerPrefSet()
	{
		
		// Level rises only from the scene one below it: Level 2 in scene 1 becomes 3.
		if(Application.loadedLevel < PlayerPrefs.GetInt("Level")  &&  ( PlayerPrefs.GetInt("Level")-Application.loadedLevel)==1 )
		{
			
			
			PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level")+1);

			
			
		}

	}

    IEnumerator Menu()
    {

        if (!GameObject.Find("HeyzapAds(Clone)"))
            Instantiate(Resources.Load("HeyzapAds"));


        yield return new WaitForSeconds(3f);

        LoadMenu(3);
        Time.timeScale = 0;
    }
}
