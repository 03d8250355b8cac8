using UnityEngine;

public class porex : MonoBehaviour {
	Animator anim;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void Awake () {
		anim = GetComponent < Animator>();
	}
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D (Collider2D other){
		if(other.gameObject.tag == "shoot" ){
			anim.SetBool("detecta",true);
			// The 1.5 second delay lets the detecta animation play before removal.
			Destroy(this.gameObject, 1.5f);
		}
	}
}
