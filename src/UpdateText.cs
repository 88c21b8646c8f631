/*
 * Each frame, shows the attached rigidbody's speed times three, rounded up (4.2 shows 13), and
 * GameManager's TimeCounter in their text meshes.
 */
using UnityEngine;

public class UpdateText : MonoBehaviour {

	GameObject speedText;
	GameObject timeText;


	void Start () 
	{
	
		speedText = GameObject.Find("SpeedText");
		timeText = GameObject.Find("timeText");
	}
	
	// Update is called once per frame
	void Update () 
	{


			speedText.GetComponent<tk2dTextMesh>().text = Mathf.Ceil(rigidbody.velocity.magnitude*3).ToString();
			timeText.GetComponent<tk2dTextMesh>().text = "" + GameManager.Instance.TimeCounter;
	
	}
}
