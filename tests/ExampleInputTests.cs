/*
 * Runs the input manager's example behaviours in a frame-stepped scene and checks what they
 * display, move and fire. Each test sets the faked engine inputs on EngineHost (keys, axes,
 * buttons, acceleration), steps frames, then reads text, transforms and velocities. Player builds
 * one body, camera and shot prefab and wires them into whichever example component is under test.
 * Interfaces are registered through static GInput calls before the frames run, so the examples
 * find them on their first update.
 */
using com.cytanor.InputManager;
using UnityEngine;
using Xunit;

// The input manager's examples, driven by frames as their scenes would drive them.
public class ExampleInputTests : Scene
{
	[Fact]
	public void ReadoutsShowTheirAxesAndTheCustomDeviceSquareWave()
	{
		GInput.registerInterface("AccelX1", new GInputInterfaceAccelerationX(), "mode=2");
		GInput.registerInterface("Example 1", GInputManager.createInterfaceFromType("VirtualInterfaceExample"), "user1=a;user2=5");
		GInput.registerInterface("Example 2", new GInputInterfaceButton(), "source=key:space");
		// Reading with a null config returns the stored string, and a second read returns the same
		// string, so reading does not alter it.
		Assert.Equal("user1=a;user2=5", GInput.configInterface("Example 1", null));
		Assert.Equal("user1=a;user2=5", GInput.configInterface("Example 1", null));
		GameObject readout = Make("readout");
		readout.AddComponent<GUIText>();
		readout.AddComponent<ExampleAccelerometer>();
		GameObject logger = Make("logger");
		logger.AddComponent<VirtualInterfaceExampleLogger>();
		EngineHost.acceleration = new Vector3(0.125f, 0f, 0f);
		EngineHost.keys.Add("space");
		// Two frames let both the readout and the logger update with the tilt and the held space
		// key.
		Frames(2);

		Assert.Contains("center is fixed and does not follow clamp:\n(0, 0)", readout.GetComponent<GUIText>().text);
		Assert.Contains("clamp follows:\n(0.5, 0)", readout.GetComponent<GUIText>().text);
		string text = logger.GetComponent<GUIText>().text;
		Assert.StartsWith("VirtualInterfaceExample device axis value (changes periodically): 1\nButton example axis value (press space): 1\n", text);
		Assert.Equal(new Vector3(0f, 1f, 0f), logger.transform.position);
		Assert.Equal(1f, com.cytanor.InputManager.Override.Input.GetAxis("Example 2"));

		// After 80 frames the custom device's axis has dropped to 0, and after another 80 it is
		// back at 1, the square wave the test name refers to.
		Frames(80);
		Assert.StartsWith("VirtualInterfaceExample device axis value (changes periodically): 0\n", logger.GetComponent<GUIText>().text);
		Frames(80);
		Assert.Equal(1f, GInput.GetAxis("Example 1"));
		Assert.Equal(0, EngineHost.quitCount);
		// Escape in the example scene is expected to quit exactly once.
		EngineHost.PressKey(KeyCode.Escape);
		Frames(1);
		Assert.Equal(1, EngineHost.quitCount);
	}

	private Rigidbody body, shot;
	private GameObject view;

	/// <summary>
	/// Puts T on a new rigidbody with a camera child one unit up and an inactive shot prefab, then
	/// sets T's public fields by reflection. If T lacks one of the three fields, GetField returns
	/// null and the SetValue call throws.
	/// </summary>
	private void Player<T>() where T : MonoBehaviour, new()
	{
		body = Make("body").AddComponent<Rigidbody>();
		view = Make("camera", parent: body.transform);
		view.transform.position = new Vector3(0f, 1f, 0f);
		GameObject prefab = Make("shot");
		shot = prefab.AddComponent<Rigidbody>();
		// Only the prefab is deactivated; the fired clone is asserted active.
		prefab.SetActive(false);
		T example = body.gameObject.AddComponent<T>();
		typeof(T).GetField("bodyRigidbody").SetValue(example, body);
		typeof(T).GetField("cameraGameObject").SetValue(example, view);
		typeof(T).GetField("shootRigidbody").SetValue(example, shot);
	}

	[Fact]
	public void TheWalkerLooksWalksJumpsAndFiresFromTheAxes()
	{
		Player<ExampleWithAbsoluteDetection>();
		EngineHost.axes["Mouse X"] = 18f;
		EngineHost.axes["Mouse Y"] = -2f;
		EngineHost.axes["Vertical"] = 1f;
		EngineHost.buttons.Add("Jump");
		EngineHost.buttons.Add("Fire1");
		Frames(1);

		// A forward of x 1 means Mouse X 18 turned the body a quarter turn. A camera forward y of
		// -0.1736, the negative sine of 10 degrees, means Mouse Y -2 tilted it ten degrees.
		Assert.Equal(1f, body.transform.forward.x, 4);
		Assert.Equal(-0.1736f, (view.transform.localRotation * new Vector3(0f, 0f, 1f)).y, 3);
		// Vectors are compared through ToString, which rounds to one decimal and so absorbs float
		// noise.
		Assert.Equal(new Vector3(0.2f, 0.4f, 0f).ToString(), body.velocity.ToString());
		GameObject fired = EngineHost.Find("shot(Clone)");
		Assert.True(fired.activeSelf);
		// Fired along the camera: the body's yaw times the camera's own pitch.
		Assert.Equal(new Vector3(0.4f, 0.4f, 0f).ToString(), fired.transform.position.ToString());
		Assert.Equal(new Vector3(50.1f, -3.8f, 0f).ToString(), fired.GetComponent<Rigidbody>().velocity.ToString());

		// Re-registered as absolute with the raw axis at 0, yaw returns to zero, so the body faces
		// +z again.
		GInput.registerInterface("Mouse X", new GInputInterfaceAxis(), "source=unity:Mouse X;absolute=true");
		EngineHost.axes["Mouse X"] = 0f;
		Frames(1);
		Assert.Equal(1f, body.transform.forward.z, 4);

		GInputMenu.menuOpened = true;
		EngineHost.axes["Vertical"] = 0f;
		Frames(1);
		Assert.Equal(new Vector3(0.2f, 0.8f, 0.2f).ToString(), body.velocity.ToString());
	}

	[Fact]
	public void ShotsComeFromAPoolOfTwentyAtTheShotRate()
	{
		Player<ExampleWithAbsoluteDetection>();
		// Thirty frames with two Shoot calls each request 60 shots, but only 20 clones ever exist.
		for (int i = 0; i < 30; i++)
		{
			Frames(1);
			ShootManager.Shoot(shot, view.transform);
			ShootManager.Shoot(shot, view.transform);
		}
		Assert.Equal(20, System.Array.FindAll((GameObject[])Object.FindObjectsOfType(typeof(GameObject)), go => go.name == "shot(Clone)").Length);
	}

	[Fact]
	public void TheJetpackTiltsWithTheMoveAxesAndPollsTheChosenInput()
	{
		Player<ExampleWithAbsoluteDetectionWithCuteJump>();
		ExampleWithAbsoluteDetectionWithCuteJump example = body.GetComponent<ExampleWithAbsoluteDetectionWithCuteJump>();
		// The example polls the "Pad" interface through Geti with attribute 555 and logs the
		// value. With no touches, that value is -1.
		example.pollAxis = "Pad";
		example.pollFunction = ExampleWithAbsoluteDetectionWithCuteJump.PollSelect.Geti;
		example.pollAttribute = 555;
		GInput.registerInterface("Pad", new GInputInterfaceMultiTouchX(), null);
		EngineHost.axes["Horizontal"] = 1f;
		EngineHost.buttons.Add("Jump");
		Frames(20);

		// A negative right.y means the body rolled while Horizontal was held.
		Assert.True(body.transform.right.y < -0.3f);
		Assert.True(body.velocity.y > 1f);
		Assert.True(body.velocity.z > 0.01f);
		Assert.True(Logged("polling axis <Pad>, value = -1;"));
	}
}
