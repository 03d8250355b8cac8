/*
 * Plays clips through one AudioSource. It plays souns2 on every frame with two or more touches,
 * souns3 and souns4 together on a "star" trigger, and completed on a "finish" trigger.
 */
using UnityEngine;

public class soPlayer : MonoBehaviour {

	AudioSource source;
	public  AudioClip completed;
	public  AudioClip souns2;
	public  AudioClip souns3;
	public  AudioClip souns4;

	void Awake(){
		
		source = GetComponent<AudioSource>();
		
	}

	void Start () {
	
	}

	void Update () {

		if (Input.GetMouseButtonDown(0)) {
		}if (Input.touches.Length >= 2) {

			source.PlayOneShot(souns2,1f);
			
		}
	}
	void OnTriggerEnter2D (Collider2D other){
		
		if (other.gameObject.tag == ("star")) {
			source.PlayOneShot(souns3,1f);
			source.PlayOneShot(souns4,1f);
		}
		if (other.gameObject.tag == ("deadly")) {
		}
		
		if (other.gameObject.tag == ("finish")) {
			source.PlayOneShot(completed,1f);
		}
	}
		}
