/*
 * Menu buttons for picking an animal: the clicked button's object name, parsed as a number, is
 * stored in PlayerPrefs under "SelectAnimal" before the level-select scene loads.
 */
using UnityEngine;

public class AnimalSelection : MonoBehaviour {

	int animal;
	public AudioSource btnSound;
	MenuManager menu;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SelectAnimal(GameObject myAnimal)
	{
		if(PlayerPrefs.GetInt("sound") == 1)
			btnSound.Play();
		// Button object names must be plain integers, because int.Parse throws on anything else.
		animal = int.Parse(myAnimal.name);
		PlayerPrefs.SetInt("SelectAnimal", animal);

		Application.LoadLevel("SelectLevel");
	}
	public void Back()
	{
		if (PlayerPrefs.GetInt ("sound") == 1)
			btnSound.Play ();
		Application.LoadLevel ("MainMenu");
	}
}
