/*
 * Clicking this object sends the menuShow event through GUIScreen.sharedTriggerEvent.
 */
using UnityEngine;

public class passLevel : MonoBehaviour {

	public Rigidbody2D player;

	void Start () {
	
	}

	void Update () {
	
		

	}
	void OnMouseDown(){

		GUIScreen.sharedTriggerEvent("menuShow");   
		
	}
}
