/*
 * Start launches a coroutine that loops forever. Every delay seconds, it spawns a projectile at
 * this position with velocity -transform.right * speedFactor. The loop ends only when the
 * coroutine stops, for example when the object is deactivated or destroyed.
 */
using UnityEngine;
using System.Collections;

public class enemyfixed : MonoBehaviour {
	
	public GameObject projectile;
	public float speedFactor;
	public float delay;
	public Transform personaje;
	private Vector2 direction;
	private float speed;
	public float xforces = 10.0f;
	
	// Use this for initialization
	void Start () {
		
		StartCoroutine (Shoots ());
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	IEnumerator Shoots (){
		while (true) {
			yield return new WaitForSeconds(delay);
			var clone = (GameObject) Instantiate (projectile, transform.position, Quaternion.identity);
			// Velocity is set directly, so the projectile moves at speedFactor units per second;
			// for example, 3 gives 3 units per second to the left of this object's facing.
			clone.GetComponent<Rigidbody2D> ().velocity = (-transform.right * speedFactor);
			
		}
	}
	
}
