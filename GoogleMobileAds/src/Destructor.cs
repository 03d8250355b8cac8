using UnityEngine;

public class Destructor : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Objects are removed as soon as they touch a collider tagged margen.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other){
		if(other.tag == "margen")
        {
            Destroy(this.gameObject);
        }
	}
}
