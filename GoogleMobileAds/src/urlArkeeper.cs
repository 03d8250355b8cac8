/*
 * When clicked, it opens a fixed Google Play store link through Application.OpenURL.
 */
using UnityEngine;

public class urlArkeeper : MonoBehaviour {

	
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	void OnMouseDown(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.arkeeper");
	}
}
