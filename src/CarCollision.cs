/*
 * Counts trigger hits on GameManager's shared counter and shows a lost life for each of the first
 * three. The first and second hits slide a life indicator into place with iTween. Chained
 * onComplete callbacks then hold the indicator and lift it out of view. The third hit puts both
 * indicators up at once. Each of these hits also swaps the sprite on the Truck object with the
 * matching number.
 */
using UnityEngine;

public class CarCollision : MonoBehaviour {
	/// <summary>
	/// Cleared by a counted entry and set again on the next trigger exit, so one overlap counts
	/// only once.
	/// </summary>
	bool isEnable;
	// Use this for initialization
	void Start () {
		isEnable=true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// Touch trigger collider
	void OnTriggerEnter(Collider collider)
    {
		if (isEnable==true) {
			GameManager.Instance.numofcollision++;
			Debug.Log("Trigger Enter"+GameManager.Instance.numofcollision);
			// Past three the counter keeps rising, but nothing on screen changes and the flag
			// stays set.
			if (GameManager.Instance.numofcollision<=3) {
				if (GameManager.Instance.numofcollision==1) {
					iTween.MoveTo(GameObject.Find("life2"), iTween.Hash("position", new Vector3(0,0,2.0f) , "easeType",iTween.EaseType.linear ,"islocal",true ,"time",1f,"onComplete","Stay2","onCompleteTarget",this.gameObject));
				}
				
				if (GameManager.Instance.numofcollision==2) {
					iTween.MoveTo(GameObject.Find("life1"), iTween.Hash("position", new Vector3(0,0,2.0f) , "easeType",iTween.EaseType.linear ,"islocal",true ,"time",1f,"onComplete","Stay1","onCompleteTarget",this.gameObject));
				}
				
				if (GameManager.Instance.numofcollision==3) {
					GameObject.Find("life1").transform.localPosition = new Vector3(0,8.0f,2.0f);
					GameObject.Find("life2").transform.localPosition = new Vector3(0,8.0f,2.0f);
				}
				// Picks Truck1, Truck2 or Truck3 by the new count; a count of 2 repaints Truck2
				// with the red sprite.
				GameObject.Find("Truck"+GameManager.Instance.numofcollision).GetComponent<tk2dSprite>().SetSprite(GameObject.Find("Truck"+GameManager.Instance.numofcollision).GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("Mini-car-red"));
				isEnable=false;
			}
		}
    }

	// Exit trigger collider
	void OnTriggerExit(Collider collider)
	{
		Debug.Log ("Trigger Exitcalled!");		
		if (isEnable==false) {
			isEnable=true;
		}
	}

	/// <summary>
	/// Holds life2 for another second by tweening to its own current position, then chains to
	/// Stay2gone.
	/// </summary>
	void Stay2()
	{
		iTween.MoveTo(GameObject.Find("life2"), iTween.Hash("position", new Vector3(0,0,GameObject.Find("life2").transform.localPosition.z) , "easeType",iTween.EaseType.linear ,"islocal",true ,"time",1f,"onComplete","Stay2gone","onCompleteTarget",this.gameObject));
	}

	void Stay2gone()
	{
		// Last step: lifts life2 to local y 8, where the third hit also puts both indicators, with
		// no further callback.
		iTween.MoveTo(GameObject.Find("life2"), iTween.Hash("position", new Vector3(0,8.0f,GameObject.Find("life2").transform.localPosition.z) , "easeType",iTween.EaseType.linear ,"islocal",true ,"time",1f,"onComplete","","onCompleteTarget",this.gameObject));
	}

	void Stay1()
	{
		iTween.MoveTo(GameObject.Find("life1"), iTween.Hash("position", new Vector3(0,0,GameObject.Find("life1").transform.localPosition.z) ,"islocal",true , "easeType",iTween.EaseType.linear ,"time",1f,"onComplete","Stay1gone","onCompleteTarget",this.gameObject));
	}

	void Stay1gone()
	{
		iTween.MoveTo(GameObject.Find("life1"), iTween.Hash("position", new Vector3(0,8.0f,GameObject.Find("life1").transform.localPosition.z) ,"islocal",true , "easeType",iTween.EaseType.linear ,"time",1f,"onComplete","","onCompleteTarget",this.gameObject));
	}
}
