/*
 * Walks along x at velocity while keeping the body's current vertical speed. When any collider
 * crosses the line from sightStart to sightEnd, it mirrors its sprite and reverses direction. A
 * "shoot" collision posts puntosGanados, sets died, and removes it after one second.
 */
using UnityEngine;

public class enemy : MonoBehaviour {
	
	public Transform sightStart, sightEnd;
	public bool colliding;

	public float velocity = 1;

	Animator anim;
	
	public int puntosGanados = 1;

	void Awake(){
		anim = GetComponent<Animator>();
	}

	void Start () {
	
	}

	void Update () {
		GetComponent<Rigidbody2D>().velocity = new Vector2 (velocity, GetComponent<Rigidbody2D> ().velocity.y);
		colliding = Physics2D.Linecast (sightStart.position, sightEnd.position);
		if (colliding) {
			transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
			// For example, velocity 1 becomes -1 and a local x scale of 1 becomes -1.
			velocity *= -1;
		}
	}

	void OnCollisionEnter2D (Collision2D other){
		if (other.gameObject.tag == "shoot") {
			NotificationCenter.DefaultCenter().PostNotification(this, "IncrementarPuntos", puntosGanados);
			anim.SetBool("died",true);
			Destroy(gameObject,1);
			
		}
		
	}
}
