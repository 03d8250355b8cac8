using UnityEngine;

public class moreGames : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown(){
		
		// Loads the "juegos" scene, which has to be in the build.
		Application.LoadLevel ("juegos");
	}
}
