/*
 * Follows the player's x position each frame, keeping its own y and z.
 */
using UnityEngine;

public class mar : MonoBehaviour {

	public Transform player;
	public float separacion = 6.0f;

	void Start () {
	
	}

	void Update () {
		transform.position = new Vector3 (player.position.x, transform.position.y, transform.position.z);
	}


}
