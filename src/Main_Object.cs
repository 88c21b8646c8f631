/*
 * Sets up a race scene when it starts. It looks up scene objects by name and shows only the
 * numbered track that matches GameManager.Instance.loadlevel, hiding the other nine. It then puts
 * the dirt bike at a fixed start position and heading for that level and hides the banner ad.
 * Every frame it spins the Stoptext object.
 */
using UnityEngine;

public class Main_Object : MonoBehaviour
{
	GameObject Car_1;
	GameObject Car_2;
	GameObject Car_3;
	GameObject Track1;
	GameObject Track2;
	GameObject MainCamera;
	GameObject longCamera;
	/// <summary>
	/// Used only as the loop index that walks the track numbers in Start.
	/// </summary>
	int trackcounter;
	int trackdec;
	GameObject Tracknum;
	GameObject dirtBike;

	void Start ()
	{
	
		Car_1 = GameObject.Find("Car_1");
		Car_2 = GameObject.Find("Car_2");
		Car_3 = GameObject.Find("Car_3");
		
		Track1 = GameObject.Find("Terrain_1");
		Track2 = GameObject.Find("Terrain_2");
		
		MainCamera = GameObject.Find("Main_Camera");
		longCamera = GameObject.Find("longCamera");
	    dirtBike = GameObject.Find("DirtBike");

        Debug.Log("Car selected =" + PlayerPrefs.GetInt("trackselected", 0));
		    
		// The name of this object is the prefix for the numbered tracks, so with the name "Track"
		// the lookups are "Track 1" to "Track 10".
		Tracknum = GameObject.Find("Track");
	
		trackcounter = 1;

		// Covers track numbers 1 through 10. Every one of those objects must be active at this
		// point, since GameObject.Find returns only active objects and a null result would throw
		// when SetActive is called.
		while (trackcounter < 11)
		{
			// With loadlevel 3, "Track 3" is set active and the other nine are turned off.
			if (trackcounter == GameManager.Instance.loadlevel)
			{
                GameObject.Find(Tracknum.name + " " + trackcounter).SetActive(true);
                Debug.Log(Tracknum + "");
			}
			else
			{
				GameObject.Find(Tracknum.name + " " + trackcounter).SetActive(false);
			}
		
			trackcounter = trackcounter + 1;
        }

        // Levels 1 to 8 each get a hard-coded spawn point and Y rotation. All of them share the
        // same height of -2.961.
        if (GameManager.Instance.loadlevel == 1)
        {
            Debug.Log("Selected Track 1");
            dirtBike.transform.position = new Vector3(1131.2f, -2.961f, 995.658f);
            dirtBike.transform.rotation = Quaternion.Euler(0, -90.22f, 0);
        }
        else
            if (GameManager.Instance.loadlevel == 2)
            {
                Debug.Log("Selected Track 2");
                dirtBike.transform.position = new Vector3(1105f, -2.961f, 949.7122f);
                dirtBike.transform.rotation = Quaternion.Euler(0, -30.5f, 0);
            }

            else
                if (GameManager.Instance.loadlevel == 3)
                {
                    Debug.Log("Selected Track 3");
                    dirtBike.transform.position = new Vector3(1141.82f, -2.961f, 963.73f);
                    dirtBike.transform.rotation = Quaternion.Euler(0, 181, 0);
                }

                else
                    if (GameManager.Instance.loadlevel == 4)
                    {
                        Debug.Log("Selected Track 4");
                        dirtBike.transform.position = new Vector3(1139.5f, -2.961f, 1038.5f);
                        dirtBike.transform.rotation = Quaternion.Euler(0, 188.8f, 0);
                    }

                    else
                        if (GameManager.Instance.loadlevel == 5)
                        {
                            Debug.Log("Selected Track 5");
                            dirtBike.transform.position = new Vector3(1116.6f, -2.961f, 1073.5f);
                            dirtBike.transform.rotation = Quaternion.Euler(0, 98.8f, 0);
                        }

                        else
                            if (GameManager.Instance.loadlevel == 6)
                            {
                                Debug.Log("Selected Track 6");
                                dirtBike.transform.position = new Vector3(1141.5f, -2.961f, 1065.5f);
                                dirtBike.transform.rotation = Quaternion.Euler(0, 175.8f, 0);
                            }

                            else
                                if (GameManager.Instance.loadlevel == 7)
                                {
                                    Debug.Log("Selected Track 7");
                                    dirtBike.transform.position = new Vector3(1064.5f, -2.961f, 1075.5f);
                                    dirtBike.transform.rotation = Quaternion.Euler(0, 91.2f, 0);
                                }

                                else
                                    if (GameManager.Instance.loadlevel == 8)
                                    {
                                        Debug.Log("Selected Track 8");
                                        dirtBike.transform.position = new Vector3(995.5f, -2.961f, 1005.5f);
                                        dirtBike.transform.rotation = Quaternion.Euler(0, 0.9f, 0);
                                    }
        
        else            
        {
            // Any other loadlevel value, such as 9, 10 or a number outside the range, falls
            // through to this default spawn.
            Debug.Log("Selected Track 5 & 6");
            dirtBike.transform.position = new Vector3(995.07f, -2.961f, 954f);
            dirtBike.transform.rotation = Quaternion.Euler(0, 0.88f, 0);
	    }

        // Runs after the track and the bike are set up, once per scene start.
        AdsHandler.Instance.HideAdmobBanner();
    }
	
	// Update is called once per frame
	void Update ()
	{
        // Looks the object up by name every frame. It turns 1.5 degrees per frame, so the speed
        // depends on frame rate: at 60 fps that is 90 degrees per second.
        GameObject.Find("Stoptext").transform.Rotate(0, 1.5f, 0); 
	}
}
