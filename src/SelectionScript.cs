/*
 * Drives the track selection screen. On start it puts a lock sprite on each track slot above the
 * saved trackselected count and shows the AdMob banner unless ads were removed. Nextlevel and
 * Backlevel slide the Tracks row in steps of 7 units across four positions. Play loads scene 3,
 * the Android back key loads scene 0, and Loadlevel opens scene 2 only for an unlocked track,
 * recording its number in GameManager.
 */
using UnityEngine;

public class SelectionScript : MonoBehaviour {

    private int value;
	private GameObject Tracknum;
    int countfor=1;
    int countback=1;
    private int counterlooplock;
    private GameObject pleaseWait;
    public tk2dSpriteCollectionData collection;

	void Start () {
        Tracknum = GameObject.Find ("Track");
        pleaseWait = GameObject.Find ("PleasWait");
        pleaseWait.SetActive (false);


        Debug.Log("selected value"+PlayerPrefsX.GetInt("trackselected", 0));
        // Slots 1 to 10 are scanned and those up to trackselected are skipped as unlocked; for
        // example, trackselected 3 puts locks on slots 4 to 10. Each slot is found by name, the
        // Track object's name followed by the slot number.
        counterlooplock = 1;
        for (; counterlooplock < 11; counterlooplock++)
        {
            if (counterlooplock <= PlayerPrefsX.GetInt("trackselected", 0))
            {
                continue;
            }

            Debug.Log("inside the game object");
            GameObject go = new GameObject("Lock");
            tk2dSprite sprite = go.AddComponent<tk2dSprite>();

            sprite.Collection = collection;



            // The lock is parented to its slot, placed at the slot's x and y with z 0, scaled to
            // half size and drawn at sorting order 40 so it sits over the slot.
            sprite.transform.parent = GameObject.Find(Tracknum.name + counterlooplock).transform;
            sprite.SetSprite(sprite.Collection.GetSpriteIdByName("Lock"));
            sprite.transform.localScale = new Vector3(0.5f, 0.5f, 0f);
            sprite.transform.position = new Vector3(GameObject.Find(Tracknum.name + counterlooplock).transform.position.x,
                                                    GameObject.Find(Tracknum.name + counterlooplock).transform.position.y, 0f);
            sprite.SortingOrder = 40;
        }


        // Ads Handling for banner
        if(!PlayerPrefsX.GetBool("unlock_remove_ads") && !GameManager.Instance.isfirsttimeAdd)
        {
			
				AdsHandler.Instance.ShowAdmobBanner();
			
		}
		
	}
	
	// method to move track 
	private void Nextlevel() {

        // countfor starts at 1 and stops at 4, so value steps 0, -7, -14, -21; Backlevel undoes
        // one step while countfor is at least 2.
        if (countfor <= 3)
        {
            countfor++;
            value = value - 7;
            Debug.Log(string.Empty + value);
            GameObject.Find("Tracks").transform.position = new Vector2(value, GameObject.Find("Tracks").transform.position.y);
        }
	}
	
	// method to move back track
	private void Backlevel() {
        if (countfor >= 2)
        {
            countfor--;
            value = value + 7;
            Debug.Log(string.Empty + value);
            GameObject.Find("Tracks").transform.position = new Vector2(value, GameObject.Find("Tracks").transform.position.y);

        }

	}
	
	public void CarButtonUp () {
		Debug.Log("Car is clicked !");
	}
	
	public void BKBtnUp()
	{
        
	}
	
	public void FRBtnUp () 
	{
        

	}
	
	void Update () {

		if (Application.platform == RuntimePlatform.Android) {
			// Setting isNextLevelLoaded keeps a held Escape key from calling LoadLevel again on
			// later frames.
			if (Input.GetKey (KeyCode.Escape) && !GameManager.Instance.isNextLevelLoaded) {
				GameManager.Instance.isNextLevelLoaded=true;
				Application.LoadLevel (0);
			}
		}
				
	}

    public void PlayButtonUp()
    {
        // Setting the flag here also shuts off the Escape handler in Update.
        GameManager.Instance.isNextLevelLoaded=true;
        Debug.Log("Track selected ="+GameManager.Instance.selectedTrack);
        Application.LoadLevel(3);
    }
    public void NextButtonUp()
    {
        
    }

    public void BackBtnUp()
    {
        
    }
    public void BuyBtnUp()
    {
        
    }




    public void selectTrack1()
    {
        
    }


    public void selectTrack2()
    {
        
    }

    private void Loadlevel(int num)
    {
        // A track numbered above the saved trackselected count is locked, and the call does
        // nothing.
        if (num <= PlayerPrefsX.GetInt("trackselected", 0))
        {
            pleaseWait.SetActive(true);
            Application.LoadLevel(2);
            GameManager.Instance.loadlevel = num;
        }
        
    }

    // script for unlocking Red Lambo and BlackFlight car
    public void unlockCar_1()
    {
        // Only the saved key is set; nothing on screen changes here.
        PlayerPrefsX.SetBool("tr_marshcar", true);
    }


    public void unlockCar_2()
    {
        PlayerPrefsX.SetBool("tr_hummercar", true);
    }
    private void Backbutton()
    {
        Application.LoadLevel(0);

    }
}
