using UnityEngine;

public class urlZombi : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown(){
		// Opens the store page in the system browser or store app.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.zombiesfarm");
	}
}
