/*
 * When a trigger tagged "shoot" enters, it posts IncrementarPuntos with puntosGanados (5 by
 * default) and destroys itself at once.
 */
using UnityEngine;

public class enemyCupcake2 : MonoBehaviour {

	public int puntosGanados = 5;

	void Start () {
	
	}

	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "shoot") {
			NotificationCenter.DefaultCenter().PostNotification(this, "IncrementarPuntos", puntosGanados);
			Destroy(gameObject);
			
		}
		}
}
