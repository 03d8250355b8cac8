/*
 * Each frame, turns mouse axes into body yaw and camera pitch, pushes the body with walk and jump
 * forces, and fires through ShootManager. While the GInput menu is open, it only reapplies the
 * stored body rotation and ignores input.
 */
using UnityEngine;
using com.cytanor.InputManager;

public class ExampleWithAbsoluteDetection : MonoBehaviour {

	public Rigidbody bodyRigidbody;
	public GameObject cameraGameObject;
	public Rigidbody shootRigidbody;
	public float walkForce = 10f;
	public float jumpForce = 20f;

	private Quaternion bodyRigidbodyRotation = Quaternion.identity;
	private Quaternion cameraGameObjectRotation = Quaternion.identity;
	private float multLookX = 5f;
	private float multLookY = 5f;
	private float valueLookX = 0f;
	private float valueLookY = 0f;

	void Update () {
		GInputManager.lockCursorManager(true);
		if (GInputMenu.menuOpened) {
			// Keeps the body at its last look rotation while the menu is open.
			bodyRigidbody.transform.rotation = bodyRigidbodyRotation;
			return;
		}

		// With "absolute" set in the axis config, the axis value is a position and replaces the
		// angle; otherwise it is a delta and accumulates. For example, a steady 0.2 gives 1 degree
		// when absolute and 3 degrees after three frames otherwise.
		if (GInputHelper.configGetValueBool(GInputManager.configInterface("Mouse X"),"absolute",false)) {
			valueLookX = GInput.GetAxis("Mouse X")*multLookX;
		} else {
			valueLookX += GInput.GetAxis("Mouse X")*multLookX;
		}
		if (GInputHelper.configGetValueBool(GInputManager.configInterface("Mouse Y"),"absolute",false)) {
			// Negated so that moving the mouse up gives a negative x angle, which tilts the camera
			// upward.
			valueLookY = -GInput.GetAxis("Mouse Y")*multLookY;
		} else {
			valueLookY += -GInput.GetAxis("Mouse Y")*multLookY;
		}

		bodyRigidbodyRotation.eulerAngles = new Vector3(0f,valueLookX,0f);
		bodyRigidbody.transform.rotation = bodyRigidbodyRotation;
		// Pitch goes on the camera's local rotation, so looking up or down never tilts the physics
		// body.
		cameraGameObjectRotation.eulerAngles = new Vector3(valueLookY,0f,0f);
		cameraGameObject.transform.localRotation = cameraGameObjectRotation;

		// Diagonal input adds both forces, so the push can reach about 1.41 times walkForce.
		bodyRigidbody.AddForce(bodyRigidbody.transform.forward*GInput.GetAxis("Vertical")*walkForce + bodyRigidbody.transform.right*GInput.GetAxis("Horizontal")*walkForce);
		if (GInput.GetButton("Jump")) {
			// Applied on every frame the button is held, so it acts as continuous thrust.
			bodyRigidbody.AddForce(jumpForce*Vector3.up);	
		}
		if (GInput.GetButton("Fire1")) {
			ShootManager.Shoot(shootRigidbody,cameraGameObject.transform);
		}
	}

}
