/*
 * Sets the animator's star1 flag when an object tagged "finish" enters its trigger; nothing here
 * resets it.
 */
using UnityEngine;

public class finalEstrellas : MonoBehaviour {

	Animator animator;

	void Awake() {
		animator = GetComponent<Animator>();
	}

	
	void Start () {
	
	}

	void Update () {
	
	}
	void OnTriggerEnter2D (Collider2D other){

		if (other.gameObject.tag == ("finish")) {
			animator.SetBool("star1", true); 
		}
}
}
