/*
 * Applies the same mouse look and walking as the plain absolute-detection example, with a jetpack
 * added. While Jump is held, the body leans by pitch and roll. These lean values are low-pass
 * filtered from the movement input and decay back to zero otherwise. Once upward speed passes a
 * threshold, the thrust tilts toward the body's forward direction. Inspector fields can also log
 * any named input through Debug.Log each frame.
 */
using UnityEngine;
using com.cytanor.InputManager;

public class ExampleWithAbsoluteDetectionWithCuteJump : MonoBehaviour {

	public Rigidbody bodyRigidbody;
	public GameObject cameraGameObject;
	public Rigidbody shootRigidbody;
	/// <summary>
	/// The input name to poll; polling is skipped when it is null or empty.
	/// </summary>
	public string pollAxis;
	public PollSelect pollFunction;
	/// <summary>
	/// Passed as the second argument to the interface's typed getters.
	/// </summary>
	public int pollAttribute;
	public float walkForce = 10f;
	public float jumpForce = 20f;

	private Quaternion bodyRigidbodyRotation = Quaternion.identity;
	private Quaternion cameraGameObjectRotation = Quaternion.identity;
	/// <summary>
	/// Fraction of the new movement input blended into the lean values each frame.
	/// </summary>
	private float filterMove = 0.05f;
	private float multLookX = 5f;
	private float multLookY = 5f;
	/// <summary>
	/// So low that upward velocity is practically always above it, meaning the lean follows input
	/// whenever Jump is held.
	/// </summary>
	private float value2Threshold = -9999f;
	/// <summary>
	/// Upward speed above which the jetpack thrust starts tilting forward.
	/// </summary>
	private float value2Threshold2 = 1f;
	private float valueLookX = 0f;
	private float valueLookY = 0f;
	private float valueLookX2 = 0f;
	/// <summary>
	/// Degrees of pitch per unit of filtered forward input; the roll field below works the same way
	/// for sideways input.
	/// </summary>
	private float valueLookX2Angle = 10f;
	private float valueLookZ2 = 0f;
	private float valueLookZ2Angle = 40f;
	private float valueMoveZ;
	private float valueMoveX;
	/// <summary>
	/// Radians of forward tilt per unit of upward speed above value2Threshold2.
	/// </summary>
	private float jetPackAngleMultiplier = 0.4f;

	public enum PollSelect {
		GetAxis,
		GetButton,
		Getb,
		Geti,
		Gets,
		Get1f,
		Get2f,
		Get3f,
		Get4f
	}
	void Update () {
		GInputManager.lockCursorManager(true);
		if (GInputMenu.menuOpened) {
			bodyRigidbody.transform.rotation = bodyRigidbodyRotation;
			return;
		}

		if (GInputHelper.configGetValueBool(GInputManager.configInterface("Mouse X"),"absolute",false)) {
			valueLookX = GInput.GetAxis("Mouse X")*multLookX;
		} else {
			valueLookX += GInput.GetAxis("Mouse X")*multLookX;
		}
		if (GInputHelper.configGetValueBool(GInputManager.configInterface("Mouse Y"),"absolute",false)) {
			valueLookY = -GInput.GetAxis("Mouse Y")*multLookY;
		} else {
			valueLookY += -GInput.GetAxis("Mouse Y")*multLookY;
		}
		valueMoveZ = GInput.GetAxis("Vertical");
		valueMoveX = GInput.GetAxis("Horizontal");

		bodyRigidbody.AddForce(bodyRigidbody.transform.forward*valueMoveZ*walkForce + bodyRigidbody.transform.right*valueMoveX*walkForce);

		if (GInput.GetButton("Jump")) {
			if (bodyRigidbody.velocity.y > value2Threshold) {
				// Exponential low-pass: holding full input from 0 gives 0.05 after one frame, then
				// 0.0975, approaching 1.
				valueLookZ2 = valueLookZ2*(1f-filterMove) + valueMoveX*filterMove;
				valueLookX2 = valueLookX2*(1f-filterMove) + valueMoveZ*filterMove;
			} else {
				// Decays toward zero, so 1 becomes 0.95 on the next frame.
				valueLookZ2 *= (1f-filterMove);
				valueLookX2 *= (1f-filterMove);
			}
			if (bodyRigidbody.velocity.y > value2Threshold2) {
				// The tilt angle is (v.y − 1) × 0.4 radians, so v.y = 3 gives 0.8 rad (about 46°).
				// RotateTowards stops at forward, so the tilt is capped at 90°, and the zero
				// magnitude delta keeps the vector unit length.
				bodyRigidbody.AddForce(jumpForce*Vector3.RotateTowards(bodyRigidbody.transform.up,bodyRigidbody.transform.forward,((bodyRigidbody.velocity.y-value2Threshold2)*jetPackAngleMultiplier),0));	
			} else {
				bodyRigidbody.AddForce(jumpForce*Vector3.up);	
			}
		} else {
			valueLookZ2 *= (1f-filterMove);
			valueLookX2 *= (1f-filterMove);
		}
		if (GInput.GetButton("Fire1")) {
			ShootManager.Shoot(shootRigidbody,cameraGameObject.transform);
		}
		// Forward input pitches the body, and sideways input rolls it the other way. For example,
		// valueLookX2 = 0.5 gives a 5° pitch, and valueLookZ2 = 0.5 gives a −20° roll.
		bodyRigidbodyRotation.eulerAngles = new Vector3(valueLookX2*valueLookX2Angle,valueLookX,-valueLookZ2*valueLookZ2Angle);
		bodyRigidbody.transform.rotation = bodyRigidbodyRotation;
		cameraGameObjectRotation.eulerAngles = new Vector3(valueLookY,0f,0f);
		cameraGameObject.transform.localRotation = cameraGameObjectRotation;

		if (pollAxis != null && pollAxis.Length>0) {
			switch (pollFunction) {
				case PollSelect.GetAxis: Debug.Log("polling axis <"+pollAxis+">, value = "+GInput.GetAxis(pollAxis)+";");break;
				case PollSelect.GetButton: Debug.Log("polling button <"+pollAxis+">, value = "+GInput.GetButton(pollAxis)+";");break;
				// The typed getters are reached through the interface that GInput returns for this
				// name.
				case PollSelect.Getb: Debug.Log("polling axis <"+pollAxis+">, value = "+GInput.getInterface(pollAxis).Getb(pollAxis,pollAttribute)+";");break;
				case PollSelect.Geti: Debug.Log("polling axis <"+pollAxis+">, value = "+GInput.getInterface(pollAxis).Geti(pollAxis,pollAttribute)+";");break;
				case PollSelect.Gets: Debug.Log("polling axis <"+pollAxis+">, value = "+GInput.getInterface(pollAxis).Gets(pollAxis,pollAttribute)+";");break;
				case PollSelect.Get1f: Debug.Log("polling axis <"+pollAxis+">, value = "+GInput.getInterface(pollAxis).Get1f(pollAxis,pollAttribute)+";");break;
				case PollSelect.Get2f: Debug.Log("polling axis <"+pollAxis+">, value = "+GInput.getInterface(pollAxis).Get2f(pollAxis,pollAttribute)+";");break;
				case PollSelect.Get3f: Debug.Log("polling axis <"+pollAxis+">, value = "+GInput.getInterface(pollAxis).Get3f(pollAxis,pollAttribute)+";");break;
				case PollSelect.Get4f: Debug.Log("polling axis <"+pollAxis+">, value = "+GInput.getInterface(pollAxis).Get4f(pollAxis,pollAttribute)+";");break;
			}
		}
	}

}
