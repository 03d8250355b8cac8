using UnityEngine;

public class porex2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Handles both collisions and triggers, so either collider setup gets removed when shot.
	/// </summary>
	void OnCollisionEnter2D (Collision2D other) {
		if(other.gameObject.tag == "shoot"){
			Destroy(this.gameObject);
		}
	}
	
	void OnTriggerEnter2D (Collider2D other){
		if(other.gameObject.tag == "shoot" ){
			Destroy(this.gameObject);
		}
	}
}
