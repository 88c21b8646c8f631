/*
 * Places this camera behind the target along its horizontal motion and aims it at a point above
 * the target. FixedUpdate smooths the root rigidbody's velocity into a flattened direction.
 * LateUpdate runs after that frame's movement and turns the direction into a camera spot 25 units
 * away, pulled in to any raycast hit so that geometry does not sit between camera and target.
 */
using UnityEngine;

public class CarCamera : MonoBehaviour 
{
	//Avaliable variables for inspector tweaking
	public Transform target;
	public float height = 2.38f;
	public float positionDamping = 3f;
	public float velocityDamping = 2.5f;
	public float distance = 7f;
	public LayerMask ignoreLayers = -1;
		
	//Private variables
	Vector3 newPosition;
	Vector3 newTargetPosition;
	RaycastHit hit;
	LayerMask raycastLayers = -1;
	Vector3 prevVelocity = Vector3.zero;
	Vector3 currentVelocity = Vector3.zero;
	float differeX,differeZ;
	
	GameObject car_1,car_2,car_3;
	
	//Initial setup
	void Start ()
	{
		// Inverting the mask makes the raycasts below hit every layer except the ignored ones.
		raycastLayers = ~ignoreLayers.value;
		newPosition = new Vector3(1307.056f,-5.468395f,1212.645f);
	}
	
	//Calculate the current velocity for the target so the script knows where to put the camera
	void FixedUpdate () 
	{
		currentVelocity = Vector3.Lerp(prevVelocity, target.root.rigidbody.velocity, velocityDamping * Time.deltaTime);
		// Zeroing y keeps the camera offset horizontal.
		currentVelocity.y = 0;
	}

	//Set the positions of the camera
	void LateUpdate ()
	{
		float speedFactor =  Mathf.Clamp01( target.root.rigidbody.velocity.magnitude/70 ); 
		camera.fieldOfView = Mathf.Lerp (65, 65, speedFactor);
		
		float currentDistance = 25f;
		
		currentVelocity = currentVelocity.normalized;
		
		newTargetPosition = target.position + Vector3.up * height;

		//Determine camera here
		if(target.InverseTransformDirection(target.rigidbody.velocity).z < -0.1)
		{
			newPosition = newTargetPosition + currentVelocity * currentDistance;
			Vector3 direction = newPosition - newTargetPosition;
				
			// A hit closer than 25 units moves the camera to the hit point.
			if (Physics.Raycast (newTargetPosition, direction, out hit, currentDistance, raycastLayers.value))
			{
				newPosition = hit.point;
			}	
		
			newPosition.y = newTargetPosition.y;
		}
		else if(target.InverseTransformDirection(target.rigidbody.velocity).z > 0.1)
		{
			newPosition = newTargetPosition - currentVelocity * currentDistance;
			Vector3 direction2 = newPosition - newTargetPosition;
				
			if (Physics.Raycast (newTargetPosition, direction2, out hit, currentDistance, raycastLayers.value))
			{
				newPosition = hit.point;
			}	
		
			newPosition.y = newTargetPosition.y;
		}
		else if(target.InverseTransformDirection(target.rigidbody.velocity).z == 0)
		{
							
			target.rigidbody.velocity = new Vector3(0,0,0);
			Vector3 direction3 = newPosition - newTargetPosition;
				
			if (Physics.Raycast (newTargetPosition, direction3, out hit, currentDistance, raycastLayers.value))
			{
				newPosition = hit.point;
			}	
		
			newPosition.y = newTargetPosition.y;
		}

		transform.position = newPosition;
		transform.LookAt (newTargetPosition);
	}
}
