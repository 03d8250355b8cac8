/*
 * On a trigger from an object tagged "shoot", it plays souns once at full volume through its
 * AudioSource and destroys itself three seconds later.
 */
using UnityEngine;

public class paloSonido : MonoBehaviour {

	AudioSource source;
	public  AudioClip souns;

	void Awake(){
		
		source = GetComponent<AudioSource>();
		
	}

	void Start () {
	}

	void Update () {
	
	}
	void OnTriggerEnter2D (Collider2D other){
		
		if (other.gameObject.tag == ("shoot")) {
			source.PlayOneShot(souns,1f);
			Destroy(gameObject,3);
		}
	}
}
