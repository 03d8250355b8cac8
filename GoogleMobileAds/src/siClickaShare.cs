/*
 * Removes its game object one second after it is clicked.
 */
using UnityEngine;

public class siClickaShare : MonoBehaviour {



	void Start () {
	
	}

	void Update () {
	
	}

	void OnMouseDown(){
		Destroy (gameObject,1);
	}
}
