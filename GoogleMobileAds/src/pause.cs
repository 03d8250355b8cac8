using UnityEngine;

public class pause : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Clicking does nothing at present.
	/// </summary>
	void OnMouseDown(){

					
	}
}
