/*
 * Hides every renderer under theObject, including its own, while something is inside this trigger,
 * and shows them again on exit. The renderer list is gathered once in Start.
 */
using UnityEngine;

public class DisableObjects : MonoBehaviour {
	
	public GameObject theObject;
	Renderer[] renderers;
	
	// Use this for initialization
	void Start () {
		Component[] objects = theObject.transform.GetComponentsInChildren(typeof(Renderer));
		renderers = new Renderer[objects.Length];
		for(int i=0; i<objects.Length; i++){
			renderers[i] = objects[i] as Renderer;
		}
		if(renderers == null){
			renderers=new Renderer[0];
		}
	}
	
	void OnTriggerEnter(){
		foreach(Renderer child in renderers){
			child.enabled = false;
		}
	}
	
	void OnTriggerExit(){
		foreach(Renderer child in renderers){
			child.enabled = true;
		}
	}
	
}
