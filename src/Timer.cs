/*
 * Counts a level's clock down and ends the level. Update arms the clock once, ticks gameTime while
 * not paused, and starts delayed game-over or level-complete screens. The static flags it shares
 * with other code, chiefly is_pause, make sure only one end screen takes effect.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;


public class Timer : MonoBehaviour
{
	public GameObject Player;
    public GameObject gameover;
    public GameObject levelcomplete;
    public GameObject hint;
    public GameObject hud;
    public static bool is_touch = false;
    public static   bool is_pause = false;
    public GUITexture pause;
    public GUITexture hit;
    /// <summary>
    /// Seconds left on the clock. It is copied into totaltime on the first frame, so it must be set
    /// before that frame.
    /// </summary>
    public static float gameTime;
    float totaltime;
    /// <summary>
    /// Despite its name, this holds seconds elapsed: totaltime minus gameTime.
    /// </summary>
    public static float remaintime;
    static float best;
	static float current;
    public GUIText time;
    public GUIText lvlhint;
    public GUIText target;
	private GameObject instantiatedObj;
	private int a;
	public int cur_target = 0;
	public GameObject[] Bear;
	public GameObject[] Boar;
	public GameObject[] Stag;
	public GameObject[] Wolf;
	public GameObject[] Rhino;
	public Vector3[] playerPositions;
    string text = string.Empty;
    string animaltext = string.Empty;
    string targettext = string.Empty;
	private int totaltarget = 2;
	public static bool is_Timeup = false;
    public static bool is_completed = false;
    public AudioClip attack;
    void Update()
    {
        if (is_touch==true&&is_pause==false)
        {  
            
            if (gameTime > 0)
            {
				// Minutes and seconds are taken before the decrement, so the label lags one frame
				// behind. For example, 125.4 gives 2 and 5, shown as 02:05.
				int min = Mathf.FloorToInt(gameTime / 60);
				int sec = Mathf.FloorToInt(gameTime - (min * 60));
                gameTime -= Time.deltaTime;
                remaintime = totaltime - gameTime;
                text = string.Format("{00:00}:{01:00}", min, sec);
				time.text =string.Empty+ text;
            }
        }
        else
        {
            if (is_touch == true)
            {
                // The clock is armed but paused, so this frame skips the end checks and the target
                // label.
                return;
            }
            StartCoroutine(HintWait());
            is_touch = true;
            totaltime = gameTime;
            
        }
        if (gameTime < 1 ||is_Timeup==true )
        {
			if(is_pause==true)
				return;
            // StartCoroutine runs WaitGameOver up to its first yield at once, so it still sees
            // is_Timeup as true before the next line clears it.
            StartCoroutine(WaitGameOver()); 
			is_pause=true;
			is_Timeup=false;
        }
        target.text = "Target "+cur_target+"/"+totaltarget;

        if (cur_target == totaltarget)
        {
            // A new coroutine starts each frame the count matches, but LevelComplete's is_pause
            // check lets only the first one act.
            StartCoroutine(WaitLevelComplete());
        }
    }

    IEnumerator WaitGameOver()
    {
        if(is_Timeup==true){
            hit.enabled=true;
            GetComponent<AudioSource>().PlayOneShot(attack);
        }
        yield return new WaitForSeconds(1);
        hit.enabled=false; 
        Gameover();
    }

    IEnumerator WaitLevelComplete()
    {
        yield return new WaitForSeconds(3);
        LevelComplete();
    }

    IEnumerator HintWait()
    {
        yield return new WaitForSeconds(3);
        is_pause = false;
        hint.SetActiveRecursively(false);
        hud.SetActive(true);
        Debug.Log("is_pause"+is_pause);
    }

    void Gameover()
    {
        pause.enabled = false;
        gameover.SetActiveRecursively(true);
  }

    void LevelComplete()
    {
		if(is_pause==true)
			return;
        pause.enabled = false;
		is_pause=true;
        levelcomplete.SetActiveRecursively(true);
        is_completed = true;
        // Elapsed seconds for this run.
        current = totaltime - gameTime;
    }

	
	IEnumerator WaitTime(){
		yield return new WaitForSeconds(2);
	}
}
