/*
 * Each frame, sets the sprite of the active object named SelectLevel to the background for the
 * selected animal.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mapbg : MonoBehaviour {

	public Sprite[] bgtexture;
	public static int counter= 0;
	
	// Update is called once per frame
	void Update () {
		
		// SelectAnimal 1 to 6 picks bgtexture 0 to 5, so six sprites are needed; other values
		// leave the sprite as is, and for 1 to 6 an active SelectLevel object with an Image must
		// exist.
		if(PlayerPrefs.GetInt("SelectAnimal")==1)
		{
			GameObject.Find("SelectLevel").GetComponent<UnityEngine.UI.Image>().sprite = bgtexture[0];
		}
		else if(PlayerPrefs.GetInt("SelectAnimal")==2)
		{
			GameObject.Find("SelectLevel").GetComponent<UnityEngine.UI.Image>().sprite = bgtexture[1];
		}
		else if(PlayerPrefs.GetInt("SelectAnimal")==3)
		{
			GameObject.Find("SelectLevel").GetComponent<UnityEngine.UI.Image>().sprite = bgtexture[2];
		}
		else if(PlayerPrefs.GetInt("SelectAnimal")==4)
		{
			GameObject.Find("SelectLevel").GetComponent<UnityEngine.UI.Image>().sprite = bgtexture[3];
		}
		else if(PlayerPrefs.GetInt("SelectAnimal")==5)
		{
			GameObject.Find("SelectLevel").GetComponent<UnityEngine.UI.Image>().sprite = bgtexture[4];
		}
		else if(PlayerPrefs.GetInt("SelectAnimal")==6)
		{
			GameObject.Find("SelectLevel").GetComponent<UnityEngine.UI.Image>().sprite = bgtexture[5];
		}
	}
}
