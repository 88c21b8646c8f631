/*
 * Moves this object along the iTween path through waypointArray each frame, keeps it facing a
 * point further along that path, and loops back to the path start after a full lap.
 */
using UnityEngine;

public class ItweenPutonPath : MonoBehaviour {

    /// <summary>
    /// At 0.02 of the path per second, one full lap takes 50 seconds.
    /// </summary>
    float percentsPerSecond = 0.02f;
    public Transform[] waypointArray;
    float currentPathPercent;
    public Quaternion rotation;
    RaycastHit hit;
    
	void Update () {

        currentPathPercent += percentsPerSecond* Time.deltaTime;
        iTween.PutOnPath(gameObject,waypointArray, currentPathPercent);
        transform.LookAt(iTween.PointOnPath(waypointArray, currentPathPercent+.1f));
        if (currentPathPercent >= 1)
        {
            currentPathPercent = 0;
            
        }
       
	}

    void OnDrawGizmos()
    {
        

    }
}
