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

        if (isPointlieInRect(new Vector3(FLTyre.transform.position.x, FLTyre.transform.position.y, FLTyre.transform.position.z)))
        {
            if (isPointlieInRect(new Vector3(RLTyre.transform.position.x, RLTyre.transform.position.y, RLTyre.transform.position.z)))
            {
                Debug.Log("You win !");
            }
        }
        
        	
	}

    bool isPointlieInRect(Vector3 points)
    {
        if (gameObject.collider.bounds.Contains(points))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
