using UnityEngine;

public class btnNext : MonoBehaviour 
{
	public int currentgame;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void onNextBtnUp()
	{

		// Reloads the scene that is loaded now, so every Start runs again.
		Application.LoadLevel(Application.loadedLevel);
	}
}
