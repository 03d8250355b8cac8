using UnityEngine;

public class urlweb : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown(){
		
		// Opens the studio site outside the app.
		Application.OpenURL("http://gamestudio.example/");
	}
}
