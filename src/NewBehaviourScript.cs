/*
 * In Start, finds three cars, the main camera and a long-distance camera by name, and logs when
 * Car_1 is active in the hierarchy.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {
	GameObject car_1,car_2,car_3,mainCamera,longDistanceCamera;

	// Use this for initialization
	void Start () {
		car_1 = GameObject.Find ("Car_1");
		car_2 = GameObject.Find ("Car_2");
		car_3 = GameObject.Find ("Car_3");
		mainCamera = GameObject.Find ("Main_Camera");
		longDistanceCamera = GameObject.Find ("longCamera");
		if (car_1.activeInHierarchy) {
			Debug.Log ("Car1 is active");
		}
	}
}
