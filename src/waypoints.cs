/*
 * Drives a rigidbody car around a loop of target waypoints: each frame it turns toward the current
 * target, sets its forward velocity to speed and spins the wheel meshes. Reaching the target's
 * trigger hides that target, advances the index with wrap-around and shows the next one. Touching
 * an object whose name holds Car or Body stops the car until that object leaves.
 */
using UnityEngine;

public class waypoints : MonoBehaviour {
	
	[HideInInspector] public int waypoint;
    public Transform[] target;
    public Transform[] Wheelmesh;
    public float speed=2f;
    private bool stop=true;
    public float brake;
    public Quaternion rotation;
    public Transform temp;
    RaycastHit hit;
    public Vector3 fwd;
    public Transform[] wheelCollders;
    private bool isMov;
	
	// Use this for initialization
	void Start () {
        isMov = true;
	}

    void OnDrawGizmos(){
        iTween.DrawPath(target);

    }
	// Update is called once per frame
    
	void Update () {

        temp=target[waypoint];
        if (isMov)
        {
            move(true);   // method to move
        }
        else
        {
            move(false);  // method called to stop the car
        }
		
	}
	
	void OnTriggerEnter(Collider c){

        // With 4 targets, index 3 advances to 4, which equals Length, so it wraps back to 0.
        if(c.collider.gameObject == target[waypoint].gameObject){
            temp.gameObject.SetActive(false);
            waypoint++;
            if(waypoint == target.Length){
               waypoint = 0;
            }
            target[waypoint].gameObject.SetActive(true);
         }
         // used to detect the traffic
        else if(c.collider.gameObject.name.Contains("Car") || c.collider.gameObject.name.Contains("Body"))
         {
			Debug.Log("Car_2 collides");
            isMov = false;
        }
        
	}
    void OnTriggerExit(Collider c)
    {
        if (c.collider.gameObject.name.Contains("Car") || c.collider.gameObject.name.Contains("Body"))
		{	isMov = true;	}
        }
    
	
    void move (bool move)
	{        
       if(move){
                rotation =Quaternion.LookRotation(temp.position-transform.position);
                // Slerp by deltaTime times 2 each frame eases the heading toward the target
                // instead of snapping to it.
                transform.rotation=Quaternion.Slerp(transform.rotation,rotation, Time.deltaTime*2);
				
                transform.rigidbody.velocity = transform.TransformDirection(Vector3.forward * speed);
				
                for (int i = 0; i < Wheelmesh.Length; i++)
				{  wheelRotate(Wheelmesh[i]);  }
       }else{
		Debug.Log("Traffic detected..!");
        transform.rigidbody.velocity = transform.TransformDirection(Vector3.forward * 0);
     }

    }

    /// <summary>
    /// Turns the wheel 10 degrees per frame about its local y axis, so spin speed follows the frame
    /// rate, not the car's speed.
    /// </summary>
    public void wheelRotate(Transform wheel)
	{    wheel.transform.Rotate(0,-10,0);   }

}
