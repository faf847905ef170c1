/*
 * Keeps the music and click-sound preferences. On first run Awake turns both on and adds a
 * one-time 5000 to TotalCash, then plays or stops the music and sets the toggles only in scene 0.
 * The toggle handlers write the preferences that other scripts check before playing click sounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour {

	public Toggle music;

	public AudioSource Musix;

	public Toggle sound;

	public AudioSource btnSound;

	// Use this for initialization
	void Start () {

	}

	void Awake()
	{

		// The _first flags mark that defaults were applied, so the bonus is added once while
		// preferences persist.
		if(PlayerPrefs.GetInt("music_first") == 0)
		{
			PlayerPrefs.SetInt("music", 1);
			PlayerPrefs.SetInt("music_first", 1);
			PlayerPrefs.SetFloat("TotalCash", PlayerPrefs.GetFloat("TotalCash")+5000);
		}

		if(PlayerPrefs.GetInt("sound_first") == 0)
		{
			PlayerPrefs.SetInt("sound", 1);
			PlayerPrefs.SetInt("sound_first", 1);
		}



		CheckSoundToggle();

		if(PlayerPrefs.GetInt("music") == 1)
		{

			if(Application.loadedLevel==0)
			{
			music.isOn=true;
			}
			Musix.Play();
		}

		else
		{
			if(Application.loadedLevel==0)
			{
			music.isOn=false;
			}
			Musix.Stop();
		}

	}




	void CheckSoundToggle()
	{

		if(PlayerPrefs.GetInt("sound") == 1)
		{
			if(Application.loadedLevel == 0)
			{

			sound.isOn=true;
			}
		}

		else
		{
			if(Application.loadedLevel == 0)
			{
			sound.isOn=false;
			}
		}

	}
	
	public void ToggleMusic()
	{
		if(music.isOn)
		{
			PlayerPrefs.SetInt ("music", 1);
			Musix.Play ();
		}
		else
		{
			PlayerPrefs.SetInt ("music", 0);
			Musix.Pause ();
		}
	}

	public void ToggleSound()
	{
		if(sound.isOn)
		{
			PlayerPrefs.SetInt ("sound", 1);
		}
		else
		{
			PlayerPrefs.SetInt ("sound", 0);
		}
	}
}
