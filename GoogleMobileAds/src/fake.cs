/*
 * When an object tagged "Player" enters its trigger, it sets the animator's roto flag and destroys
 * itself three seconds later.
 */
using UnityEngine;

public class fake : MonoBehaviour {

	Animator anim;

	void Start () {
	
	}

	void Awake(){

		anim = GetComponent<Animator> ();
	}

	void Update () {
	
	}
	void OnTriggerEnter2D (Collider2D other){
		
		if (other.gameObject.tag == "Player") {
			anim.SetBool("roto",true);
			Destroy(gameObject, 3);
		}
	}
}
