using UnityEngine;

public class MenuManager : MonoBehaviour {

	public GameObject[] menu;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


	/// <summary>
	/// The index must lie within menu or this throws. The object is shown together with all its
	/// children.
	/// </summary>
	public void LoadMenu(int index)
	{
		menu[index].SetActiveRecursively(true);
	}
	
	public void UnLoadMenu(int index)
	{
		menu[index].SetActiveRecursively(false);
	}
}
