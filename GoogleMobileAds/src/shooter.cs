/*
 * Each frame it moves to 8 units right of personaje, at the same height. On every frame with two
 * or more touches, it spawns one projectile and pushes it along +x with force xforces *
 * speedFactor.
 */
using UnityEngine;
using System.Collections;

public class shooter : MonoBehaviour {

	public GameObject projectile;
	public float speedFactor;
	public float delay;
	public Transform personaje;
	private Vector2 direction;
	private float speed;
	public float xforces = 10.0f;
	private int toques;
	private bool estadisparant;

	void Start () {

	}
	
	void Update () {

		transform.position = new Vector3(personaje.position.x + 8 , personaje.position.y, transform.position.z);

		if (Input.touches.Length >= 2) {

			estadisparant = true;
			// The body clears estadisparant, so it runs once per frame, not once per touch.
			while(estadisparant){

				var clone = (GameObject) Instantiate (projectile, transform.position, Quaternion.identity);
				// For example, xforces 10 and speedFactor 2 give a force of (20, 0).
				clone.GetComponent<Rigidbody2D>().AddForce (new Vector2 (xforces * speedFactor ,0));
				estadisparant = false;
			}
		
		}

	}
	/// <summary>
	/// Waits delay seconds, spawns one pushed projectile, then sets toques to zero, which ends the
	/// loop.
	/// </summary>
	IEnumerator Shoots () {
		while(toques != 0){
			yield return new WaitForSeconds (delay);
		var clone = (GameObject) Instantiate (projectile, transform.position, Quaternion.identity);
		clone.GetComponent<Rigidbody2D>().AddForce (new Vector2 (xforces * speedFactor ,0));
			toques = 0;
		}
	}
}
