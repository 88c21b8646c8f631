using UnityEngine;

public class GameManager {

	//Singlton
	private static GameManager instance;

	// menu, selection and final scene ads wait until FinalSceneAds clears it
	public bool isfirsttimeAdd = true;
	public int SelSceneAdsCounter;
	public int loadlevel;
	public int numofcollision;
	public bool isNextLevelLoaded;
	public int selectedTrack;

	private GameManager() {

	}

	public static GameManager Instance {
		get {
			if(instance == null) {
				instance = new GameManager();
			}
			return instance;
		}
	}

	// whole seconds since the current level loaded
	public int TimeCounter {
		get { return (int)Time.timeSinceLevelLoad; }
	}
}
