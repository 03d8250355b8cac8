using UnityEngine;

public class inicio : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown(){
		
		// Loads the scene by name, so the scene must be in the build settings.
		Application.LoadLevel ("test30-ui");
	}
}
