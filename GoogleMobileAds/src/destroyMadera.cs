/*
 * When an object tagged "shoot" hits it, by collision or by trigger, it makes its body kinematic,
 * sets the animator's roto flag, posts IncrementarPuntos with puntosGanados (5 by default) to
 * NotificationCenter.DefaultCenter(), and removes itself 0.4 seconds later.
 */
using UnityEngine;

public class destroyMadera : MonoBehaviour {

	Animator anim;
	public int puntosGanados = 5;

	void Awake(){
		anim = GetComponent<Animator>();
	}

	void Update () {

	}

	void OnCollisionEnter2D (Collision2D other){
		if (other.gameObject.tag == "shoot") {
			// A kinematic body is no longer moved by physics, so it stays in place while the
			// animation plays before removal.
			GetComponent<Rigidbody2D>().isKinematic = true;
			anim.SetBool("roto",true);
			NotificationCenter.DefaultCenter().PostNotification(this, "IncrementarPuntos", puntosGanados);
			Destroy(gameObject,0.4f);

		}

	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "shoot") {
			GetComponent<Rigidbody2D>().isKinematic = true;
			anim.SetBool("roto",true);
			NotificationCenter.DefaultCenter().PostNotification(this, "IncrementarPuntos", puntosGanados);
			Destroy(gameObject,0.4f);
			
		}
		
	}


}
