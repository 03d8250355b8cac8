/*
 * When clicked, it sets the animator's died flag and destroys itself 1.5 seconds later.
 */
using UnityEngine;

public class touchdestroy : MonoBehaviour {

	Animator anim;

		void Awake(){
		anim = GetComponent <Animator> ();
		}

	void Start () {
	
	}
	
	void Update () {
	
	}
	void OnMouseDown(){
		anim.SetBool ("died", true);
		Destroy(gameObject,1.5f);

	}
}
