/*
 * Checks GInput's registry, the GInputManager component, the axis, button and accelerometer
 * interfaces, the helper functions, the input scan and the settings menu. Most tests register
 * interfaces through static calls, set fake engine state on EngineHost and read GetAxis or
 * GetButton directly. Only the manager, scan, menu and accelerometer tests step frames. Manager
 * builds a shared two-interface setup for the scan and menu tests, and Drawn inspects the GUI
 * calls the menu records.
 */
using System.Collections.Generic;
using System.Globalization;
using com.cytanor.InputManager;
using UnityEngine;
using Xunit;
using Element = com.cytanor.InputManager.GInputManager.GInputManagerArrayElement;
using Kind = com.cytanor.InputManager.GInputManager.GInputManagerTypeOfArrayElement;

// GInput's registry, the manager component, the axis, button and accelerometer interfaces, the
// input scan and the settings menu.
public class InputTests : Scene
{
	/// <summary>
	/// Walks the registry with firstInterfaceName and nextInterfaceName until null.
	/// nextInterfaceName takes only the filter, so the position is held between calls and the walk
	/// must not be interleaved with another.
	/// </summary>
	private static List<string> Names(string required)
	{
		List<string> names = new List<string>();
		for (string name = GInput.firstInterfaceName(required); name != null; name = GInput.nextInterfaceName(required)) names.Add(name);
		return names;
	}

	/// <summary>
	/// Each call replaces the axis registered as "Test", so a later GetAxis("Test") reads the most
	/// recent registration.
	/// </summary>
	private static float Axis(string config)
	{
		GInput.registerInterface("Test", new GInputInterfaceAxis(), config);
		return GInput.GetAxis("Test");
	}

	[Fact]
	public void TheRegistryAnswersThroughItsInterfacesAndElseTheEngine()
	{
		// With debug on, registration writes the "GInput: registered" log line asserted below.
		GInput.debug = true;
		Assert.True(GInputManager.registerInterface("Fire", "button", "source=key:space;showinmenu"));
		Assert.True(GInputManager.registerInterface("Look", new GInputInterfaceAxis(), "source=unity:Mouse X"));
		Assert.True(GInputManager.registerInterface("Slot", new GInputInterfaceUser3()));
		Assert.True(Logged("GInput: registered Fire"));
		Assert.Equal(new[] { "Fire", "Look", "Slot" }, Names(null));
		Assert.Equal(new[] { "Fire" }, Names("showinmenu"));
		// The stored config is normalised: a type entry is prepended and the bare source becomes
		// source1.
		Assert.Equal("type=button;source1=key:space;showinmenu", GInputManager.configInterface("Fire"));
		// Configuring a name that is not registered returns null.
		Assert.Null(GInputManager.configInterface("Nothing", "source=x"));

		Assert.False(GInput.GetButton("Fire"));
		EngineHost.keys.Add("space");
		EngineHost.axes["Mouse X"] = 0.5f;
		EngineHost.axes["Other"] = -0.25f;
		EngineHost.buttons.Add("Slot");
		Assert.True(GInput.GetButton("Fire"));
		Assert.Equal(1f, GInput.GetAxis("Fire"));
		Assert.Equal(0.5f, GInput.GetAxis("Look"));
		// An axis with a nonzero value also reads as pressed.
		Assert.True(GInput.GetButton("Look"));
		// "Other" has no interface, so the read falls through to the engine's axis of that name.
		Assert.Equal(-0.25f, GInput.GetAxis("Other"));
		Assert.True(GInput.GetButton("Slot"));

		Assert.True(GInputManager.unregisterInterface("Look"));
		Assert.False(GInputManager.hasInterface("Look"));
		Assert.Null(GInputManager.getInterface("Look"));
		// Once Look is unregistered, the read falls through to the engine, which has no "Look"
		// axis, and gives 0.
		Assert.Equal(0f, GInput.GetAxis("Look"));
		// Re-registering an existing name replaces it in place: Fire keeps its first position and
		// its config is stored exactly as written.
		GInputManager.registerInterface("Fire", new GInputInterfaceUser0(), "x=1");
		Assert.Equal(new[] { "Fire", "Slot" }, Names(null));
		Assert.Equal("x=1", GInputManager.configInterface("Fire"));
	}

	[Fact]
	public void NestingPastTheReentryLimitReadsTheEngine()
	{
		EngineHost.axes["Horizontal"] = 0.25f;
		// An axis with no config reads the engine axis of its own name, 0.25.
		GInput.registerInterface("Horizontal", new GInputInterfaceAxis(), null);
		Assert.Equal(0.25f, GInput.GetAxis("Horizontal"));

		EngineHost.axes["B"] = 0.5f;
		EngineHost.buttons.Add("A");
		// A reads B and B reads A. The cycle is cut at the reentry limit, where the innermost read
		// takes the engine's own values, so A reads 1 and B is pressed instead of recursing
		// forever.
		GInput.registerInterface("A", new GInputInterfaceAxis(), "source=B");
		GInput.registerInterface("B", new GInputInterfaceButton(), "source=A");
		Assert.Equal(1f, GInput.GetAxis("A"));
		Assert.True(GInput.GetButton("B"));
	}

	[Fact]
	public void TheManagerRegistersItsListAndFollowsItsChanges()
	{
		// The manager re-reads its element list every 0.5 seconds, so the 16 frames below are
		// enough for edits to take effect.
		GInputManager.registeredInterfacesRefreshRate = 0.5f;
		GInputManager manager = Make("input").AddComponent<GInputManager>();
		manager.registeredInterfaces = new[] {
			new Element { interfaceType = Kind.axis, interfaceName = "Walk", interfaceConfigString = "source=key:up" },
			new Element { interfaceType = Kind.custom, interfaceName = "Example 1", interfaceConfigString = "type=VirtualInterfaceExample;user1=hello" },
			new Element { interfaceType = Kind.user2, interfaceName = "Slot", interfaceConfigString = "showinmenu" },
			new Element { interfaceType = Kind.none, interfaceName = "Nothing" } };
		// After the first frame the none entry is dropped, the custom entry is resolved from its
		// type= setting, and normalised configs are written back into the elements.
		Frames(1);
		Assert.IsType<GInputInterfaceAxis>(GInput.getInterface("Walk"));
		Assert.IsType<VirtualInterfaceExample>(GInput.getInterface("Example 1"));
		Assert.IsType<GInputInterfaceUser2>(GInput.getInterface("Slot"));
		Assert.False(GInput.hasInterface("Nothing"));
		Assert.Equal(3, manager.registeredInterfaces.Length);
		Assert.Equal(Kind.custom, manager.registeredInterfaces[1].interfaceType);
		Assert.StartsWith("type=axis;source1=key:up", manager.registeredInterfaces[0].interfaceConfigString);

		// Edits made to the elements after registration are applied at the next refresh.
		manager.registeredInterfaces[0].interfaceConfigString = "source=key:down";
		manager.registeredInterfaces[2].interfaceType = Kind.pointerx;
		Frames(16);
		Assert.IsType<GInputInterfacePointerX>(GInput.getInterface("Slot"));
		EngineHost.keys.Add("down");
		Assert.Equal(1f, GInput.GetAxis("Walk"));
		Assert.Equal(Kind.pointerx, manager.registeredInterfaces[2].interfaceType);
	}

	[Fact]
	public void AnAxisMergesItsSourcesAndNormalizesItsConfig()
	{
		GInputInterfaceAxis axis = new GInputInterfaceAxis();
		GInput.registerInterface("Move", axis, "source=key:right;source2=key:-left;source3=unity:0.5*Pad");
		Assert.Equal("type=axis;source1=key:right;source2=key:-left;source3=unity:0.5*Pad;absolute1=False;absolute2=False;absolute3=False", GInput.configInterface("Move", null));
		EngineHost.keys.Add("right");
		// With only right held and Pad at 0, the axis reads 1.
		Assert.Equal(1f, GInput.GetAxis("Move"));
		EngineHost.keys.Add("left");
		EngineHost.axes["Pad"] = -1f;
		// With right, left and Pad at -1 held, the sources sum to 1 + (-1) + 0.5 × (-1) = -0.5.
		Assert.Equal(-0.5f, GInput.GetAxis("Move"));
		// Feeding the normalised config back in reproduces it, so normalisation is idempotent.
		Assert.Equal(GInput.configInterface("Move", null), axis.InputConfig("Move", axis.InputConfig("Move", null)));
	}

	[Fact]
	public void AxisSignClampsDeadZonesLimitsAndFilter()
	{
		// Every line reads H at -0.6. clamp=+ drops the negative, min=-0.5 caps it, sourceinverted
		// flips it, and 0.5* and sourcesensivity=0.5 both halve it to -0.3.
		EngineHost.axes["H"] = -0.6f;
		Assert.Equal(0f, Axis("source=unity:H;clamp=+"));
		Assert.Equal(-0.6f, Axis("source=unity:H;clamp=-"), 5);
		Assert.Equal(-0.5f, Axis("source=unity:H;dead=0.4"), 5);
		Assert.Equal(0f, Axis("source=unity:H;dead=1.4"), 5);
		Assert.Equal(-0.5f, Axis("source=unity:H;min=-0.5"));
		Assert.Equal(0.6f, Axis("source=unity:H;sourceinverted=true"), 5);
		Assert.Equal(-0.3f, Axis("source=unity:0.5*H"), 5);
		Assert.Equal(-0.3f, Axis("source=H;sourceuseunity=true;sourcesensivity=0.5"), 5);
		// filter=0.5 moves halfway toward the input on each read: first 0 + 0.5 × (-0.6) = -0.3,
		// then -0.3 + 0.5 × (-0.6 + 0.3) = -0.45.
		Assert.Equal(-0.3f, Axis("source=unity:H;filter=0.5"), 5);
		Assert.Equal(-0.45f, GInput.GetAxis("Test"), 5);
		// Per-source options gain an index suffix (clamp1, dead1), while min and filter apply to
		// the whole axis and stay unsuffixed at the end.
		Assert.Contains(";clamp1=+;dead1=0.4;", GInput.registerInterface("Test", new GInputInterfaceAxis(), "source=H;clamp=+;dead=0.4;min=-2;filter=0.5") ? GInput.configInterface("Test", null) : null);
		Assert.EndsWith(";min=-2;filter=0.5", GInput.configInterface("Test", null));

		// Dot decimals read the same where the locale writes a decimal comma, and so does the
		// config the axis writes back there.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// German culture writes decimals with a comma. The finally block restores the previous
		// culture so later tests parse as before.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Assert.Equal(-0.5f, Axis("source=unity:H;min=-0.5"), 5);
			Assert.Equal(-0.3f, Axis("source=unity:0.5*H"), 5);
			// Writing back the config produced under this culture and reading again still gives
			// -0.3, so the numbers it wrote parse back.
			GInput.configInterface("Test", GInput.configInterface("Test", null));
			Assert.Equal(-0.3f, GInput.GetAxis("Test"), 5);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void AbsoluteAxesAccumulateAndInheritTheirSourcesFlags()
	{
		EngineHost.axes["Mouse X"] = 0.25f;
		GInput.registerInterface("Look", new GInputInterfaceAxis(), "source=unity:Mouse X;absolute=true");
		// An absolute axis adds the source each read: 0.25, then 0.5.
		Assert.Equal(0.25f, GInput.GetAxis("Look"));
		Assert.Equal(0.5f, GInput.GetAxis("Look"));

		GInput.registerInterface("Tag", new GInputInterfaceUser1(), "flags=menu,mouse");
		// Aim's first source is the absolute Look, so absolute1 is True. Tag appears twice, so its
		// flags are appended twice.
		GInput.registerInterface("Aim", new GInputInterfaceAxis(), "source=Look;source2=Tag;source3=Tag");
		string aim = GInput.configInterface("Aim", null);
		Assert.Contains("absolute1=True;absolute2=False", aim);
		Assert.Contains("flags=menu,mouse,menu,mouse", aim);
		Assert.True(GInputManager.hasFlag("Aim", "mouse"));
		// Look keeps accumulating through Aim: 0.5 + 0.25 = 0.75, and Tag adds nothing.
		Assert.Equal(0.75f, GInput.GetAxis("Aim"));
	}

	[Fact]
	public void AButtonReadsItsSourcesBehindItsTouchGate()
	{
		GInputInterfaceButton button = new GInputInterfaceButton();
		GInput.registerInterface("Menu", new GInputInterfaceUser1(), "flags=ui");
		GInput.registerInterface("Jump", button, "source=key:space;source2=unity:Fire1;source3=Menu;iftouch=Pad;extra=1");
		// Menu's flags are inherited, and the unknown extra=1 is kept at the end.
		Assert.Equal("type=button;source1=key:space;source2=unity:Fire1;source3=Menu;flags=ui;iftouch=Pad;extra=1", GInput.configInterface("Jump", null));
		Assert.Equal(GInput.configInterface("Jump", null), button.InputConfig("Jump", button.InputConfig("Jump", null)));

		Assert.False(GInput.GetButton("Jump"));
		EngineHost.buttons.Add("Fire1");
		Assert.True(GInput.GetButton("Jump"));

		// While Pad is unregistered the iftouch gate is open. Once Pad is a pointer interface,
		// Jump stays off until "mouse 0" is held.
		GInput.registerInterface("Pad", new GInputInterfacePointerX(), null);
		Assert.False(GInput.GetButton("Jump"));
		EngineHost.keys.Add("mouse 0");
		Assert.True(GInput.GetButton("Jump"));

		// A touch source reads Pad's touch state, which is on while mouse 0 is held.
		GInput.registerInterface("Touch", new GInputInterfaceButton(), "source=touch:Pad");
		Assert.True(GInput.GetButton("Touch"));
		Assert.Contains("source1=touch:Pad", GInput.configInterface("Touch", null));

		// The use-options set the type of a name with no prefix.
		GInput.registerInterface("Kick", new GInputInterfaceButton(), "source=k;sourceusekey=true");
		Assert.False(GInput.GetButton("Kick"));
		EngineHost.keys.Add("k");
		Assert.True(GInput.GetButton("Kick"));
		Assert.StartsWith("type=button;source1=key:k", GInput.configInterface("Kick", null));
	}

	[Fact]
	public void AccelerometerModesFollowOrKeepTheirCentre()
	{
		GInput.registerInterface("AccelX1", new GInputInterfaceAccelerationX(), "mode=0");
		GInput.registerInterface("AccelY2", new GInputInterfaceAccelerationY(), "mode=1;filter=0.5");
		GInput.registerInterface("AccelZ3", new GInputInterfaceAccelerationZ(), "mode=2;span=0.5;deadzone=0.3");
		Assert.Equal("type=accelz;mode=2;span=0.5;deadzone=0.3", GInput.configInterface("AccelZ3", null));
		EngineHost.acceleration = new Vector3(0.5f, 0.2f, 0.1f);
		Frames(1);

		// Mode 0 reads 1 at x 0.5, then 0.2 at x 0.3.
		Assert.Equal(1f, GInput.GetAxis("AccelX1"));
		EngineHost.acceleration = new Vector3(0.3f, 0.2f, 0.25f);
		Frames(1);
		Assert.Equal(0.2f, GInput.GetAxis("AccelX1"), 5);
		// Two reads in the same frame give 0.4, then 0.2, so the filter advances on each read.
		Assert.Equal(0.4f, GInput.GetAxis("AccelY2"), 5);
		Assert.Equal(0.2f, GInput.GetAxis("AccelY2"), 5);
		// With span 0.5, z 0.25 reads 0.5. z 0.1 reads 0 under deadzone 0.3, and z 2 saturates at
		// 1.
		Assert.Equal(0.5f, GInput.GetAxis("AccelZ3"), 5);
		EngineHost.acceleration = new Vector3(0f, 0f, 0.1f);
		Frames(1);
		Assert.Equal(0f, GInput.GetAxis("AccelZ3"));
		EngineHost.acceleration = new Vector3(0f, 0f, 2f);
		Frames(1);
		Assert.Equal(1f, GInput.GetAxis("AccelZ3"));
	}

	[Fact]
	public void HelpersMergeExtractAndApplyDeadZones()
	{
		// On a duplicate key the first config wins (b stays bare), and an entry with no key ("=4")
		// is dropped.
		Assert.Equal("a=1;b;c=3", GInputHelper.configMerge("a=1;b", "b=2;c=3;=4"));
		Assert.Equal("a=1;c", GInputHelper.configExtract("a=1;b=2;c", "b=9"));
		Assert.Equal("a=1;b=5", GInputHelper.configSetValueString("a=1;b=2", "b", "5"));
		// With true, keys whose value is "off" are skipped.
		Assert.Equal(new[] { "a", "c" }, GInputHelper.configGetKeys("a;b=off;c=1", true));
		Assert.Equal(0.5f, GInputHelper.sourceWithDeadZone(0.6f, -1f, 1f, 0.4f), 5);
		// 0.15 lies inside the 0.4 dead zone, so the result is 0.
		Assert.Equal(0f, GInputHelper.sourceWithDeadZone(0.15f, -1f, 1f, 0.4f));
		Assert.Equal(0.5f, GInputHelper.source2fWithDeadZone(new Vector2(0.6f, 0f), 1f, 0.4f).x, 5);
		Assert.Equal(-1, GInputHelper.ToSign("negative"));
		Assert.Equal(2, GInputHelper.sourceTypeFromSource("key:a", 0));
	}

	/// <summary>
	/// Registers Jump and Turn, both shown in the menu. Turn carries three choice sources for the
	/// menu's choice list, and one frame lets the manager register them.
	/// </summary>
	private static GInputManager Manager()
	{
		GInputManager manager = Make("input").AddComponent<GInputManager>();
		manager.registeredInterfaces = new[] {
			new Element { interfaceType = Kind.button, interfaceName = "Jump", interfaceConfigString = "source=key:space;showinmenu" },
			new Element { interfaceType = Kind.axis, interfaceName = "Turn", interfaceConfigString = "source=key:right;showinmenu;choice=key:a;choice1=key:b;choice2=key:c" } };
		Frames(1);
		return manager;
	}

	[Fact]
	public void AScanWritesTheFirstMovedInputIntoTheInterfacesConfig()
	{
		Manager();
		GInputManager.startInputScan("Jump", "source1");
		EngineHost.keys.Add("x");
		// After 9 frames the scan is still running; by 15 it has ended and written its result into
		// source1.
		Frames(9);
		Assert.True(GInputManager.scanEnabled);
		Frames(6);
		Assert.False(GInputManager.scanEnabled);
		Assert.Equal("key:x", GInputManager.scanResult);
		Assert.StartsWith("type=button;source1=key:x", GInputManager.configInterface("Jump"));

		EngineHost.keys.Clear();
		EngineHost.axes["Vertical"] = -0.5f;
		// Vertical at -0.5 is recorded as "-Vertical", so the scanned axis reads +0.5.
		GInputManager.startInputScan("Turn", "source2");
		Frames(30);
		Assert.Contains("source2=unity:-Vertical", GInputManager.configInterface("Turn"));
		Assert.Equal(0.5f, GInput.GetAxis("Turn"));
	}

	[Fact]
	public void EscapeAbortsAScanAndATimeoutEndsIt()
	{
		Manager();
		// With a 0.5 second timeout the scan is still on after 20 frames and off after 30.
		GInputManager.startInputScan("Jump", "source1", 0.5f);
		Frames(20);
		Assert.True(GInputManager.scanEnabled);
		Frames(10);
		Assert.False(GInputManager.scanEnabled);

		GInputManager.startInputScan("Jump", "source1");
		// Escape aborts the scan: the result is empty and source1 keeps key:space.
		EngineHost.keys.Add("escape");
		Frames(11);
		Assert.False(GInputManager.scanEnabled);
		Assert.Equal(string.Empty, GInputManager.scanResult);
		Assert.StartsWith("type=button;source1=key:space", GInputManager.configInterface("Jump"));
	}

	/// <summary>
	/// Finds a recorded GUI call by its kind and text.
	/// </summary>
	private static bool Drawn(string kind, string text) { return EngineHost.drawn.Exists(d => d.kind == kind && d.text == text); }

	[Fact]
	public void TheSettingsMenuListsInterfacesAndStartsAScanFromASource()
	{
		Manager();
		// Hidden has no showinmenu, so the menu must not list it.
		GInputManager.registerInterface("Hidden", "axis", "source=key:h");
		Make("menu").AddComponent<GInputMenu>();
		Frames(10);
		Assert.True(Drawn("Button", "Click here to open Settings Menu\n(or press ESC)"));
		EngineHost.Click("Click here to open Settings Menu\n(or press ESC)");
		Frames(1);
		Assert.True(GInputMenu.menuOpened);
		Assert.True(Drawn("Label", "Jump") && Drawn("Label", "Turn") && !Drawn("Label", "Hidden"));
		Assert.True(Drawn("Button", "key:space") && Drawn("Button", "(unassigned)"));

		// Clicking a source's button starts a scan for that source of Jump.
		EngineHost.Click("key:space");
		Frames(1);
		Assert.True(GInputManager.scanEnabled);
		Assert.True(Drawn("Button", "Move/Press any Axis/Button/Key to\nbe assigned to interface Jump"));
		EngineHost.keys.Add("z");
		Frames(20);
		Assert.False(GInputManager.scanEnabled);
		Assert.True(Drawn("Button", "key:z"));

		// X closes the menu, and Escape reopens it with menuClosedByKey set.
		EngineHost.Click("X");
		Frames(1);
		Assert.False(GInputMenu.menuOpened);
		EngineHost.PressKey(KeyCode.Escape);
		Frames(1);
		Assert.True(GInputMenu.menuOpened && GInputMenu.menuClosedByKey);
	}

	[Fact]
	public void TheChoiceListPicksASourceOrGoesBack()
	{
		Manager();
		Make("menu").AddComponent<GInputMenu>();
		GInputMenu.menuOpened = true;
		Frames(1);
		// "..." opens Turn's choice list. Cancel and X both return to the interface list without
		// closing the menu.
		EngineHost.Click("...");
		Frames(1);
		Assert.True(Drawn("Button", "key:a") && Drawn("Button", "key:b") && Drawn("Button", "key:c") && Drawn("Button", "Cancel"));
		EngineHost.Click("Cancel");
		Frames(1);
		Assert.True(Drawn("Label", "Turn"));

		EngineHost.Click("...");
		Frames(1);
		EngineHost.Click("X");
		Frames(1);
		Assert.True(Drawn("Label", "Turn") && GInputMenu.menuOpened);

		EngineHost.Click("...");
		Frames(1);
		EngineHost.Click("key:b");
		Frames(1);
		Assert.StartsWith("type=axis;source1=key:b", GInputManager.configInterface("Turn"));

		// With onlychoices the source button shows "key:b..." and leads to a list whose first
		// entry starts a scan.
		GInputManager.configInterface("Turn", GInputHelper.configMerge("onlychoices", GInputManager.configInterface("Turn")));
		Frames(1);
		EngineHost.Click("key:b...");
		Frames(1);
		EngineHost.Click("Click here and move/press an axis/button...");
		Frames(1);
		Assert.True(GInputManager.scanEnabled);
		Assert.Equal("Turn", GInputManager.scanAutoConfigInterfaceName);
	}

	[Fact]
	public void TheCursorIsFreedWhileTheMenuIsOpenAndLockedWhenAllowed()
	{
		// Locking is refused until allowLockMouse is set, and refused again while the menu is
		// open.
		Assert.False(GInputManager.lockCursorManager(true));
		GInputMenu.allowLockMouse = true;
		Assert.True(GInputManager.lockCursorManager(true) && Screen.lockCursor);
		GInputMenu.menuOpened = true;
		Assert.False(GInputManager.lockCursorManager(true) || Screen.lockCursor);
		GInputMenu.menuOpened = false;
		GInputMenu.menuClosedByKey = true;
		// After a menu closed by key, holding mouse 1 relocks the cursor and clears
		// menuClosedByKey.
		EngineHost.keys.Add("mouse 1");
		Assert.True(GInputManager.lockCursorManager(true) && Screen.lockCursor);
		Assert.False(GInputMenu.menuClosedByKey);
	}
}
