/*
 * Checks GInput's pointer, multitouch and gesture interfaces, the on-screen control setup, the
 * stick picture and the editor touch emulator. Each test sets the host's mouse, keys, touches and
 * axes, then reads axes and buttons back. Mouse places the pointer and holds or releases the left
 * button, and Touches replaces every touch with moved touches numbered from 0. Stick registers a
 * matching X and Y interface. Positions are in pixels and areas in screen fractions, so on 800x600
 * a move of 40 pixels across is 0.05 of the width.
 */
using com.cytanor.InputManager;
using UnityEngine;
using Xunit;

// Pointer and multitouch sticks, gestures, on-screen controls and the touch emulator, on an
// 800x600 screen.
public class PointerTests : Scene
{
	private static void Mouse(float x, float y, bool held)
	{
		EngineHost.mousePosition = new Vector3(x, y, 0f);
		// mouse 0 is the left button in the host's set of held keys.
		if (held) EngineHost.keys.Add("mouse 0"); else EngineHost.keys.Remove("mouse 0");
	}

	private static void Touches(params float[] xy)
	{
		EngineHost.touches.Clear();
		// Reads the array in x, y pairs; with integer division, an odd last value is ignored.
		for (int i = 0; i < xy.Length / 2; i++)
			EngineHost.touches.Add(new Touch { fingerId = i, position = new Vector2(xy[2 * i], xy[2 * i + 1]), phase = TouchPhase.Moved });
	}

	private static void Stick(string name, string type, string config)
	{
		GInputManager.registerInterface(name + "X", type + "x", config);
		GInputManager.registerInterface(name + "Y", type + "y", config);
	}

	/// <summary>
	/// The stick reads movement from where the press began. 40 pixels right is 40/800 = 0.05, times
	/// mult 2 gives 0.1, and 30 up is 30/600 × 2 = 0.1. At 700 the offset of 500/800 × 2 = 1.25 is
	/// held to 1, and release returns 0. While a touch exists the mouse is not used, and a touch
	/// that began at 600, outside maxx 0.5, stays ignored after moving to 300.
	/// </summary>
	[Fact]
	public void APointerStickFollowsThePressFromWhereItStarted()
	{
		Stick("Stick", "pointer", "mult=2;minx=0;maxx=0.5");
		// Settings that were not given are filled with their defaults, in a fixed order.
		Assert.Equal("type=pointerx;mode=0;deadzone=0;trigger=0;mult=2;priority=0;minx=0;maxx=0.5;miny=0;maxy=1;outputmin=-1;outputmax=1", GInput.configInterface("StickX", null));
		Mouse(200f, 300f, true);
		Assert.Equal(0f, GInput.GetAxis("StickX"));
		Mouse(240f, 330f, true);
		Assert.Equal(0.1f, GInput.GetAxis("StickX"), 5);
		Assert.Equal(0.1f, GInput.GetAxis("StickY"), 5);
		Mouse(700f, 600f, true);
		Assert.Equal(1f, GInput.GetAxis("StickX"));
		Mouse(700f, 600f, false);
		Assert.Equal(0f, GInput.GetAxis("StickX"));

		Touches(600f, 300f);
		Mouse(100f, 300f, true);
		Assert.Equal(0f, GInput.GetAxis("StickX"));
		Touches(300f, 300f);
		Assert.Equal(0f, GInput.GetAxis("StickX"));
	}

	/// <summary>
	/// Centre, mode 2, measures from its area's centre: 640 is 0.8 of the width, 0.05 past 0.75,
	/// times 4 gives 0.2, and 760 gives 0.2 × 4 = 0.8. Slider, mode 1, maps its area onto outputmin
	/// to outputmax. 450 is 0.75 of the height, half way through 0.5 to 1, so it gives 5; 600 gives
	/// 10, and 100 lies outside, giving 0. Dead gives 0 at 640 and a small value past its dead zone
	/// at 760.
	/// </summary>
	[Fact]
	public void ModesCentreTheStickInTheAreaOrMapATouchArea()
	{
		GInput.registerInterface("Centre", new GInputInterfacePointerX(), "mode=2;mult=4;minx=0.5;maxx=1");
		GInput.registerInterface("Slider", new GInputInterfacePointerY(), "mode=1;miny=0.5;maxy=1;outputmin=0;outputmax=10");
		GInput.registerInterface("Dead", new GInputInterfacePointerX(), "mode=2;deadzone=0.8;minx=0;maxx=1");
		Mouse(640f, 450f, true);
		Assert.Equal(0.2f, GInput.GetAxis("Centre"), 5);
		Assert.Equal(5f, GInput.GetAxis("Slider"), 4);
		Assert.Equal(0f, GInput.GetAxis("Dead"));
		Mouse(760f, 600f, true);
		Assert.Equal(0.8f, GInput.GetAxis("Centre"), 5);
		Assert.Equal(10f, GInput.GetAxis("Slider"), 4);
		Assert.Equal(0.05f / 0.6f, GInput.GetAxis("Dead"), 4);
		Mouse(760f, 100f, true);
		Assert.Equal(0f, GInput.GetAxis("Slider"));
	}

	/// <summary>
	/// A touch goes to the stick of higher priority whose area holds it, so the touch at 600 drives
	/// High, not Low. The touch at 200 drives Low from where it began: moving from (200,150) to
	/// (120,180) gives -80/800 = -0.1 and 30/600 = 0.05. High's touch moving 80 right gives 0.1.
	/// </summary>
	[Fact]
	public void TheHighestPriorityAreaTakesAPressAndEachTouchDrivesItsOwnStick()
	{
		Stick("Low", "multitouch", "priority=1;minx=0;maxx=1");
		Stick("High", "multitouch", "priority=2;minx=0.5;maxx=1;pair=HighY");
		// The pair setting comes last in the config string, after gestures.
		Assert.EndsWith(";gestures=0;pair=HighY", GInput.configInterface("HighX", null));
		Touches(600f, 300f);
		Assert.True(((GInputInterfaceMultiTouchX)GInput.getInterface("HighX")).getIsActive("HighX"));
		Assert.False(((GInputInterfaceMultiTouchY)GInput.getInterface("LowY")).getIsActive("LowY"));
		Touches(600f, 300f, 200f, 150f);
		Assert.Equal(0f, GInput.GetAxis("LowX"));
		Touches(680f, 300f, 120f, 180f);
		Assert.Equal(0.1f, GInput.GetAxis("HighX"), 5);
		Assert.Equal(0f, GInput.GetAxis("HighY"), 5);
		Assert.Equal(-0.1f, GInput.GetAxis("LowX"), 5);
		Assert.Equal(0.05f, GInput.GetAxis("LowY"), 5);
	}

	/// <summary>
	/// With two touches the gesture is pressed, and axis 3 reads the change in their distance. 100
	/// apart and then still 100 apart gives 0, and then 200 apart gives 100. Moves gives the
	/// centre's shift and the turn: from (150,100) to (100,150) is -50 and 50, and the line between
	/// the points turns 90 degrees.
	/// </summary>
	[Fact]
	public void GesturesReadTheTwoPointsOfAMultitouchSource()
	{
		GInputManager.registerInterface("PadX", "multitouchx", "gestures=1");
		// A gesture registered with no source gives no button.
		GInputManager.registerInterface("Early", "gesture", null);
		Assert.False(GInput.GetButton("Early"));
		GInputManager.registerInterface("Pinch", "gesture", "source=PadX;axis=3;enabled=1");
		GInputManager.registerInterface("Moves", "gestures", "source=PadX");
		Assert.Equal("type=gesture;mode=0;source=PadX;axis=3;enabled=1", GInput.configInterface("Pinch", null));
		Touches(100f, 100f);
		Assert.False(GInput.GetButton("Pinch"));
		Touches(100f, 100f, 200f, 100f);
		Assert.True(GInput.GetButton("Pinch"));
		Assert.Equal(0f, GInput.GetAxis("Pinch"));
		GInput.getInterface("Moves").Get4f("Moves", 0);
		Touches(100f, 100f, 100f, 200f);
		Assert.Equal(0f, GInput.GetAxis("Pinch"), 4);
		Vector4 moves = GInput.getInterface("Moves").Get4f("Moves", 0);
		Assert.Equal(-50f, moves.x, 4);
		Assert.Equal(50f, moves.y, 4);
		Assert.Equal(90f, moves.z, 4);
		Touches(100f, 100f, 100f, 300f);
		Assert.Equal(100f, GInput.GetAxis("Pinch"), 4);
		Assert.Equal(new Vector2(100f, 300f), GInput.getInterface("PadX").Get2f("PadX", 556));
		Touches(100f, 100f);
		// With one touch left, Geti gives -1.
		Assert.Equal(-1, GInput.getInterface("PadX").Geti("PadX", 556));
		Assert.Equal(0f, GInput.GetAxis("Pinch"));
	}

	/// <summary>
	/// The left pad's area is its picture's 80x60 pixels around (0.25, 0.25), 0.1 of each side. It
	/// is logged as 0.1 to 0.4 on both axes, so grown by 0.1 on every side. The right pad's manual
	/// area from 0.75, widened by 0.125, starts at 0.625 and is cut at 1. A touch at 375 lies at
	/// 0.625 of the height, below that area's centre, and gives the lowest value, -1. A second
	/// hideAll returns false.
	/// </summary>
	[Fact]
	public void OnScreenControlsRegisterTheirAxesFromTheirAreaAndPointTheirPictureAtThem()
	{
		GameObject left = Make("leftPad");
		left.transform.position = new Vector3(0.25f, 0.25f, 0f);
		left.AddComponent<GUITexture>().pixelInset = new Rect(-40f, -30f, 80f, 60f);
		GInputGuiSetup setup = left.AddComponent<GInputGuiSetup>();
		setup.deviceName = "Left";
		setup.createButton = true;
		GInputGuiTexture picture = Make("knob", parent: left.transform).AddComponent<GInputGuiTexture>();
		GInputGuiSetup right = Make("rightPad").AddComponent<GInputGuiSetup>();
		right.deviceName = "Right";
		right.deviceType = GInputGuiSetup.DeviceType.multitouch;
		right.deviceMode = GInputGuiSetup.DeviceMode.vjoystick_absolute_center_with_gestures;
		right.manualArea = true;
		right.manualAreaRect = new Rect(0.75f, 0.75f, 0.25f, 0.25f);
		right.expandHorizontal = right.expandVertical = 0.125f;
		GameObject centre = Make("middlePad");
		centre.AddComponent<Renderer>().bounds = new Bounds(Vector3.zero, new Vector3(2f, 2f, 0f));
		GInputGuiSetup middle = centre.AddComponent<GInputGuiSetup>();
		middle.deviceName = "Middle";
		middle.createButton = true;
		middle.useCamera = Make("camera").AddComponent<Camera>();
		Frames(1);

		Assert.True(Logged("leftPad bounds: (0.1, 0.1 - 0.4, 0.4)"));
		Assert.Equal("LeftX", picture.axisXName);
		Assert.Equal("LeftY", picture.axisYName);
		Assert.Contains("mult=21;priority=1;minx=0.625;maxx=1;miny=0.625;maxy=1", GInput.configInterface("RightX", null));
		// With gestures, the right pad registers a RightGestures interface and no plain Right
		// button.
		Assert.True(GInput.hasInterface("RightGestures") && !GInput.hasInterface("Right"));
		Mouse(200f, 150f, true);
		Assert.True(GInput.GetButton("Left"));
		Mouse(210f, 150f, true);
		// Ten pixels right of the press is 10/800 of the width, times 21.
		Assert.Equal(10f / 800f * 21f, GInput.GetAxis("LeftX"), 4);
		Touches(700f, 375f);
		Assert.Equal(-1f, GInput.GetAxis("RightY"));
		// The renderer's 120x120 pixels in the middle of the screen, grown by the default margins.
		Touches();
		Mouse(250f, 300f, true);
		Assert.False(GInput.GetButton("Middle"));
		Mouse(400f, 300f, false);
		Assert.False(GInput.GetButton("Middle"));
		Mouse(400f, 300f, true);
		Assert.True(GInput.GetButton("Middle"));

		Assert.True(GInputGuiSetup.hideAll());
		Assert.False(left.activeSelf || right.gameObject.activeSelf);
		Assert.False(GInputGuiSetup.hideAll());
		Assert.True(GInputGuiSetup.showAll());
		Assert.True(left.activeSelf && right.gameObject.activeSelf);
	}

	/// <summary>
	/// The picture's inset is centred on the knob, -64 for 128 pixels, and moved 16 pixels per unit
	/// of axis. x 0.5 gives -64 + 8 = -56, and y -3 held to -1 gives -64 - 16 = -80. Without clamp,
	/// y gives -64 - 48 = -112.
	/// </summary>
	[Fact]
	public void TheStickPictureFollowsItsAxes()
	{
		GameObject knob = Make("knob");
		knob.AddComponent<GUITexture>().pixelInset = new Rect(0f, 0f, 128f, 128f);
		GInputGuiTexture picture = knob.AddComponent<GInputGuiTexture>();
		EngineHost.axes["Horizontal"] = 0.5f;
		EngineHost.axes["Vertical"] = -3f;
		Frames(1);
		Assert.Equal(new Rect(-56f, -80f, 128f, 128f), knob.GetComponent<GUITexture>().pixelInset);
		picture.clamp = false;
		Frames(1);
		Assert.Equal(-112f, knob.GetComponent<GUITexture>().pixelInset.y);
	}

	/// <summary>
	/// On 800x600, x values 0.1, 0.2 and 0.3 at 0.9 up put the pictures at 80, 160 and 240 pixels
	/// across and 540 up, where the right clicks below land.
	/// </summary>
	private static GInputMultiTouchEmulator Emulator(float x)
	{
		GameObject touch = Make("touch" + x);
		touch.transform.position = new Vector3(x, 0.9f, 0f);
		touch.AddComponent<GUITexture>();
		return touch.AddComponent<GInputMultiTouchEmulator>();
	}

	/// <summary>
	/// Holds the right button for two frames and releases it for two, with the left button up.
	/// </summary>
	private static void RightClick(float x, float y)
	{
		Mouse(x, y, false);
		EngineHost.keys.Add("mouse 1");
		Frames(2);
		EngineHost.keys.Remove("mouse 1");
		Frames(2);
	}

	/// <summary>
	/// The emulator runs only in the editor. A left press on empty space makes a touch that begins,
	/// moves and ends with the mouse, then is listed once as ended before the count drops to 0. At
	/// 500, 0.625 of the width, CornerX in mode 1 over 0.5 to 1 reads -0.5. Right clicks on the
	/// pictures at 80 and 160 make held touches, a right press on the first ends it, and the next
	/// right click, at 240, takes finger 0 again.
	/// </summary>
	[Fact]
	public void TheEmulatorMakesTogglesAndDragsTouchesWithTheMouse()
	{
		EngineHost.isEditor = true;
		Emulator(0.9f);
		GInputMultiTouchEmulator[] touches = { Emulator(0.1f), Emulator(0.2f), Emulator(0.3f) };
		GameObject log = Make("log");
		log.AddComponent<GInputMultiTouchEmulatorLog>();
		Frames(2);
		Assert.StartsWith("Multi-Touch Enabled: True, Touch Count: 0\n(no touches in list)", log.GetComponent<GUIText>().text);
		// A touch made by a left click on empty space, from the first touch, drives a stick whose
		// area holds it.
		GInput.registerInterface("CornerX", new GInputInterfaceMultiTouchX(), "mode=1;minx=0.5;maxx=1");
		Mouse(500f, 150f, true);
		Frames(2);
		Assert.Equal(TouchPhase.Began, GInputMultiTouchEmulator.GetTouch(0).phase);
		Assert.Equal(-0.5f, GInput.GetAxis("CornerX"), 4);
		Mouse(520f, 150f, true);
		Frames(2);
		Assert.Equal(TouchPhase.Moved, GInputMultiTouchEmulator.GetTouch(0).phase);
		// Released, it is listed once more as ended, and no longer held.
		Mouse(520f, 150f, false);
		Frames(2);
		Assert.Equal(TouchPhase.Ended, GInputMultiTouchEmulator.GetTouch(0).phase);
		Assert.Equal(0f, GInput.GetAxis("CornerX"));
		Frames(2);
		Assert.Equal(0, GInputMultiTouchEmulator.touchCount);

		RightClick(80f, 540f);
		RightClick(160f, 540f);
		Assert.Equal(new Rect(-32f, -32f, 64f, 64f), touches[0].GetComponent<GUITexture>().pixelInset);
		Mouse(80f, 540f, false);
		EngineHost.keys.Add("mouse 1");
		Frames(2);
		Assert.Equal(TouchPhase.Ended, GInputMultiTouchEmulator.GetTouch(0).phase);
		EngineHost.keys.Remove("mouse 1");
		Frames(2);
		RightClick(240f, 540f);
		Assert.Equal(2, GInputMultiTouchEmulator.touchCount);
		Assert.Equal(new[] { 0, 1 }, new[] { GInputMultiTouchEmulator.GetTouch(0).fingerId, GInputMultiTouchEmulator.GetTouch(1).fingerId });
		Assert.Equal(new Vector2(240f, 540f), GInputMultiTouchEmulator.GetTouch(0).position);
		Assert.Contains("Touch #1: id: 1, phase: Stationary, position: (160.0, 540.0)", log.GetComponent<GUIText>().text);

		// A left press on the held touch at 160 drags it to (400,300) and marks it moved; PadX,
		// registered only afterwards, gives 0 for it.
		Mouse(160f, 540f, true);
		Frames(2);
		Mouse(400f, 300f, true);
		Frames(2);
		Assert.Equal(new Vector2(400f, 300f), GInputMultiTouchEmulator.GetTouch(1).position);
		Assert.Equal(TouchPhase.Moved, GInputMultiTouchEmulator.GetTouch(1).phase);
		GInput.registerInterface("PadX", new GInputInterfaceMultiTouchX(), "minx=0;maxx=1");
		Assert.Equal(0f, GInput.GetAxis("PadX"));

		// A left press on empty space adds a third touch while held, and the touch is gone once
		// released.
		Mouse(600f, 100f, false);
		Frames(2);
		Mouse(600f, 100f, true);
		Frames(4);
		Assert.Equal(3, GInputMultiTouchEmulator.touchCount);
		Mouse(600f, 100f, false);
		Frames(4);
		Assert.Equal(2, GInputMultiTouchEmulator.touchCount);

		// Outside the editor a new emulator switches its own object off.
		EngineHost.isEditor = false;
		GInputMultiTouchEmulator outside = Emulator(0.5f);
		Frames(1);
		Assert.False(outside.gameObject.activeSelf);
	}
}
