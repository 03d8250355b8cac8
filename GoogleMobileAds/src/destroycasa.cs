/*
 * On a collision or trigger with an object tagged "shoot", destroys the assigned caixa object at
 * once. It then makes its own body kinematic, sets the animator's roto flag, posts
 * IncrementarPuntos with puntosGanados (10 by default), and removes itself two seconds later.
 */
using UnityEngine;

public class destroycasa : MonoBehaviour {

	
	Animator anim;
	/// <summary>
	/// Public, so it is set from the editor; it is removed at the moment of the hit, not after the
	/// delay.
	/// </summary>
	public GameObject caixa;
	public int puntosGanados = 10;

	void Awake(){
		anim = GetComponent<Animator>();
	}
	
	void Update () {
	
	}
	void OnCollisionEnter2D (Collision2D other){
		if (other.gameObject.tag == "shoot") {
			Destroy(caixa);
			GetComponent<Rigidbody2D>().isKinematic = true;
			anim.SetBool("roto",true);
			NotificationCenter.DefaultCenter().PostNotification(this, "IncrementarPuntos", puntosGanados);
			Destroy(gameObject,2f);
		}
		
	}
	void OnTriggerEnter2D (Collider2D other){
		if (other.gameObject.tag == "shoot") {
			Destroy(caixa);
			GetComponent<Rigidbody2D>().isKinematic = true;
			anim.SetBool("roto",true);
			NotificationCenter.DefaultCenter().PostNotification(this, "IncrementarPuntos", puntosGanados);
			Destroy(gameObject,2f);
			
		}
		
		
		}
	
}
