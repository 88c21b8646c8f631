/*
 * Finds the four wheel objects by name on start, then each frame logs a win while both left
 * wheels, WheelFL and WheelRL, lie inside this object's collider bounds.
 */
using UnityEngine;

public class Testing : MonoBehaviour {

    private GameObject Car;
    private Collider carCollider;
    private GameObject FLTyre;
    private GameObject FRTyre;
    private GameObject RLTyre;
    private GameObject RRTyre;
	void Start () {
        FLTyre = GameObject.Find("WheelFL");
        FRTyre = GameObject.Find("WheelFR");
        RLTyre = GameObject.Find("WheelRL");
        RRTyre = GameObject.Find("WheelRR");
	}
	
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
    }
	void Update () {

        if (isPointInBounds(FLTyre.transform.position))
        {
            if (isPointInBounds(RLTyre.transform.position))
            {
                Debug.Log("You win !");
            }
        }
        
        	
	}

    /// <summary>
    /// Bounds is the axis-aligned box around the collider, so for a rotated collider it can hold
    /// points that lie outside the collider itself.
    /// </summary>
    bool isPointInBounds(Vector3 point)
    {
        if (gameObject.collider.bounds.Contains(point))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
