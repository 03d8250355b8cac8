/*
 * Counts the "star" objects that enter its trigger. On reaching a "finish" trigger, it sends
 * GUIScreen the level-completed event that matches the count and freezes the body. A "deadly"
 * trigger sends levelFailed instead.
 */
using UnityEngine;



public class finish : MonoBehaviour {

	/// <summary>
	/// Begins at 0 and only ever grows, once for each star trigger entered.
	/// </summary>
	private int star = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D (Collider2D other){
		
		if (other.gameObject.tag == ("star")) {
			star = star + 1;
		}
		if (other.gameObject.tag == ("deadly")) {
			GUIScreen.sharedTriggerEvent("levelFailed");   
		GetComponent<Rigidbody2D>().isKinematic = true;


		}
		
		if (other.gameObject.tag == ("finish")) {
			
			// A count of 0 or above 3 matches no branch, so no event is sent and the body keeps
			// moving.
			if (star == 1) {
				GUIScreen.sharedTriggerEvent("levelCompletedWith1Stars");   
				GetComponent<Rigidbody2D>().isKinematic = true;
			}

			if (star == 2) {
				GUIScreen.sharedTriggerEvent("levelCompletedWith2Stars");   
				GetComponent<Rigidbody2D>().isKinematic = true;
			}

			
			if (star == 3) {
				GUIScreen.sharedTriggerEvent("levelCompletedWith3Stars");   
				GetComponent<Rigidbody2D>().isKinematic = true;
			}
		}	
		
	}
}
