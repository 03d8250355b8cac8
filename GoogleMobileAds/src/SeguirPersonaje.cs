/*
 * Each frame, keeps this object at a fixed x and y offset from personaje.
 */
using UnityEngine;

public class SeguirPersonaje : MonoBehaviour {
	public Transform personaje;
	public float separacion;
	public float separacionY;
	void Update () {
		// Z is kept; y adds 2 beyond separacionY.
		transform.position = new Vector3 (personaje.position.x+separacion, personaje.position.y+2f+separacionY,transform.position.z);
	}
}
