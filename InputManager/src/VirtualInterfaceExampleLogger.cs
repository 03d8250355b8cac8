using UnityEngine;
using com.cytanor.InputManager;

/**
 * Just a simple logger to show the virtual device we have created in action. Create an instance of it
 * and play
 */

public class VirtualInterfaceExampleLogger : MonoBehaviour {
	
	public bool placeAtLeftTopCorner=true;

	void Start(){
		// Adds a GUIText if none exists, because Update writes to it unconditionally.
		if(!GetComponent("GUIText")) gameObject.AddComponent<GUIText>();
	}
	void Update() {
		string message = string.Empty;
		message += ("VirtualInterfaceExample device axis value (changes periodically): "+GInput.GetAxis("Example 1")+"\n");
		message += ("Button example axis value (press space): "+GInput.GetAxis("Example 2")+"\n");
		message += ("\n");
		message += ("You can browse the virtual device source in Examples/Scripts/VirtualInterfaceExample.cs\n");
		message += ("\n");
		GetComponent<GUIText>().text = message;
		if (placeAtLeftTopCorner) {
			// In viewport units, (0,1) is the top-left corner. This is reapplied every frame,
			// overriding any move.
			gameObject.transform.position = new Vector3(0f,1f,0f);
		}
	}
}
