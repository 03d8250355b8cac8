/*
 * Builds small menu scenes out of screens, controllers and text components, then checks how the
 * GUIScreen statics act on them: the command language in screen and controller names, the shared
 * and per-screen listeners, hover styles, stored-value conditions and resizing. MenuScene keeps
 * three maps that BuildMenu fills, keyed by screen name, so a test can reach each screen, its
 * single controller and whether that controller's text is shown. The test class's constructor
 * installs a shared listener that copies every event except onUpdate into the events list. The
 * tests compare that list with what they expect. Most tests advance frames after building and
 * before driving the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// A menu scene: screens with their controllers.
public abstract class MenuScene : Scene
{
	/// <summary>
	/// Keyed by the name passed to BuildMenu; building the same name again overwrites the earlier
	/// entry.
	/// </summary>
	protected Dictionary<string, GUIScreen> screens = new Dictionary<string, GUIScreen>();
	protected Dictionary<string, GUIController> controls = new Dictionary<string, GUIController>();
	/// <summary>
	/// Filled by the shared listener set up in the test class's constructor, which leaves out
	/// onUpdate, so that name never appears in the expected lists.
	/// </summary>
	protected List<string> events = new List<string>();

	// The menu's screens, each with one labelled controller, registered after two frames.
	protected void BuildMenu(params string[] names)
	{
		// Every screen hangs under this one parent object; each name adds a child screen and,
		// under it, one button with a text component and a controller.
		GameObject menu = Make("menu");
		foreach (string name in names)
		{
			GUIScreen screen = Make(name + "Screen", parent: menu.transform).AddComponent<GUIScreen>();
			// The bare name set here is the one that showOnlyScreen, showScreen, hideScreen and
			// registerEventListener look up.
			screen.screenName = name;
			GameObject button = Make(name + "Button", parent: screen.transform);
			button.AddComponent<GUIText>();
			screens[name] = screen;
			controls[name] = button.AddComponent<GUIController>();
		}
		Frames(2);
	}

	/// <summary>
	/// A controller counts as shown when its text component is enabled; a name that was never built
	/// throws KeyNotFoundException from the dictionary.
	/// </summary>
	protected bool Shown(string name) { return controls[name].GetComponent<GUIText>().enabled; }
}

// Screens, their controllers and events, as a menu scene joins them.
public class MenuScreenTests : MenuScene
{
	public MenuScreenTests()
	{
		// Returning true marks the event as handled; AScreensOwnListenerReplacesTheSharedOne
		// expects this true back from triggerEvent on a screen without its own listener.
		GUIScreen.registerSharedEventListener(name => { if (name != "onUpdate") events.Add(name); return true; });
	}

	/// <summary>
	/// showOnlyScreen enables only the named screen's controller and makes it current, while
	/// showScreen adds a screen without hiding the others. hideScreen and hideScreens turn screens
	/// off, and an unknown name makes showOnlyScreen return false.
	/// </summary>
	[Fact]
	public void ScreensShowAndHideThroughTheirControllers()
	{
		BuildMenu("inicio", "ingame", "loading");
		Assert.Equal(3, GUIScreen.guiScreenListSize);

		Assert.True(GUIScreen.showOnlyScreen("ingame"));
		Assert.Equal(new[] { false, true, false }, new[] { Shown("inicio"), Shown("ingame"), Shown("loading") });
		Assert.Equal("ingame", GUIScreen.currentScreen);

		GUIScreen.showScreen("loading");
		Assert.True(Shown("loading") && Shown("ingame"));
		GUIScreen.hideScreen("ingame");
		Assert.False(Shown("ingame"));
		GUIScreen.hideScreens();
		Assert.False(Shown("loading"));
		Assert.False(GUIScreen.showOnlyScreen("nowhere"));

		// Screens destroyed with their level leave their spots to the next level's screens.
		for (int level = 0; level < GUIScreen.MAX_GUI_SCREEN_LIST_SIZE; level++)
		{
			// Each pass makes a screen, lets it run one frame and destroys it, so
			// MAX_GUI_SCREEN_LIST_SIZE screens have each held a spot, one at a time, before next
			// is built.
			GUIScreen levelScreen = Make("level" + level).AddComponent<GUIScreen>();
			Frames(1);
			Object.Destroy(levelScreen.gameObject);
		}
		BuildMenu("next");
		Assert.True(GUIScreen.showOnlyScreen("next"));
		Assert.True(Shown("next"));
	}

	/// <summary>
	/// expandScreenName runs the brace commands in order. screen switches to another screen,
	/// default shows this screen alone, and disable and hidemenu hide it. event goes to the
	/// listener, sound plays a bank clip by name, load takes a level number or a name, and quit
	/// counts a quit on the host.
	/// </summary>
	[Fact]
	public void ScreenCommandsShowHideLoadQuitAndSendEvents()
	{
		BuildMenu("inicio", "ingame");
		GameObject bank = Make("bank");
		bank.AddComponent<AudioSource>();
		// The bank's object carries an AudioSource, and the clip's name is the one {sound=click}
		// asks for; the log line checked below names it.
		bank.AddComponent<SoundBankControl>().sounds = new[] { new AudioClip { name = "click" } };
		GUIScreen inicio = screens["inicio"];

		inicio.expandScreenName("{screen=ingame}");
		Assert.False(Shown("inicio"));
		inicio.expandScreenName("{default}");
		Assert.True(Shown("inicio") && !Shown("ingame"));
		inicio.expandScreenName("{disable}");
		Assert.False(Shown("inicio"));
		// {hidemenu} after {default} leaves the screen hidden, so a later command in the same
		// string wins over an earlier one.
		inicio.expandScreenName("{default}{hidemenu}");
		Assert.False(Shown("inicio"));
		// Both load forms are recorded as strings in the order given, so 12 and credits become the
		// host's two loaded levels.
		inicio.expandScreenName("{event=play}{sound=click}{load=12}{load=credits}{quit}");
		Assert.Equal(new[] { "play" }, events);
		Assert.True(Logged("AudioSource.PlayOneShot click"));
		Assert.Equal(new[] { "12", "credits" }, EngineHost.loadedLevels);
		Assert.Equal(1, EngineHost.quitCount);

		// A control name holding {get=coins} is expanded again when the screen runs {refresh}, so
		// the text shows 8 even though coins was stored after the name was set.
		controls["ingame"].setControlName("{get=coins}");
		GUIScreen.set("coins", "8");
		screens["ingame"].expandScreenName("{refresh}");
		Assert.Equal("8", controls["ingame"].GetComponent<GUIText>().text);
	}

	/// <summary>
	/// {disableparent} on the inner controller turns off the text of the controller above it but
	/// not its own, while {disable} turns off its own. show() is false right after that and true
	/// again after ten frames.
	/// </summary>
	[Fact]
	public void DisableHidesTheControllerAndDisableparentItsParent()
	{
		BuildMenu("inicio");
		GameObject child = Make("child", parent: controls["inicio"].transform);
		child.AddComponent<GUIText>();
		GUIController inner = child.AddComponent<GUIController>();
		Frames(2);

		inner.expandControlName("{disableparent}");
		Assert.False(Shown("inicio"));
		Assert.True(child.GetComponent<GUIText>().enabled);
		inner.expandControlName("{disable}");
		Assert.False(child.GetComponent<GUIText>().enabled);
		Assert.False(inner.show());
		Frames(10);
		Assert.True(inner.show());
	}

	/// <summary>
	/// With a target size of 400x300 the font of 10 becomes 20 and the 16-pixel inset doubles to 32
	/// around its centre. The expected values follow the smaller of the two screen-to-target
	/// ratios. At 1600 wide the width ratio of 4 outgrows the height's, so the font stays 20. At
	/// 200 wide the ratio 0.5 gives 10 × 0.5 = 5.
	/// </summary>
	[Fact]
	public void ResizeTellsEachControllerItsScaleFromTheTargetSize()
	{
		GUIScreen screen = Make("hud").AddComponent<GUIScreen>();
		screen.defaultStyles = new GUIBaseController.GUIControllerStyles { targetScreenWidth = 400, targetScreenHeight = 300 };
		GameObject button = Make("button", parent: screen.transform);
		button.AddComponent<GUIText>().fontSize = 10;
		button.AddComponent<GUITexture>().pixelInset = new Rect(-8, -8, 16, 16);
		// A fresh styles object sets no target size, so the 400x300 comes from the screen's
		// defaultStyles.
		button.AddComponent<GUIController>().styles = new GUIBaseController.GUIControllerStyles();
		Frames(2);
		Assert.Equal(20, button.GetComponent<GUIText>().fontSize);
		Assert.Equal(new Rect(-16, -16, 32, 32), button.GetComponent<GUITexture>().pixelInset);

		EngineHost.screenWidth = 1600;
		Frames(5);
		Assert.Equal(20, button.GetComponent<GUIText>().fontSize);
		EngineHost.screenWidth = 200;
		Frames(5);
		Assert.Equal(5, button.GetComponent<GUIText>().fontSize);
	}

	/// <summary>
	/// A key event is sent only on release after a press, named key plus the key code, and only
	/// while the screen is visible. A release with no press adds nothing, and neither does a press
	/// and release on a hidden screen.
	/// </summary>
	[Fact]
	public void AKeyPressedAndReleasedOnAVisibleScreenIsSharedAsAnEvent()
	{
		BuildMenu("inicio");
		EngineHost.PressKey(KeyCode.Escape);
		Frames(1);
		Assert.Empty(events);
		EngineHost.ReleaseKey(KeyCode.Escape);
		Frames(1);
		Assert.Equal(new[] { "keyEscape" }, events);

		EngineHost.ReleaseKey(KeyCode.Space);
		screens["inicio"].isVisible = false;
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.ReleaseKey(KeyCode.Return);
		Frames(1);
		Assert.Equal(new[] { "keyEscape" }, events);
	}

	/// <summary>
	/// registerEventListener binds a listener to a named screen and returns false for an unknown
	/// one. A screen with its own listener uses it instead of the shared one, and triggerEvent
	/// returns that listener's answer.
	/// </summary>
	[Fact]
	public void AScreensOwnListenerReplacesTheSharedOne()
	{
		BuildMenu("inicio", "ingame");
		List<string> own = new List<string>();
		Assert.True(GUIScreen.registerEventListener("ingame", name => { own.Add(name); return false; }));
		Assert.False(GUIScreen.registerEventListener("nowhere", name => true));

		Assert.False(screens["ingame"].triggerEvent("pause"));
		Assert.True(screens["inicio"].triggerEvent("start"));
		Assert.Equal(new[] { "pause" }, own);
		Assert.Equal(new[] { "start" }, events);

		// With no shared listener, sharedTriggerEvent reports the event as not handled.
		GUIScreen.sharedEventListener = null;
		Assert.False(GUIScreen.sharedTriggerEvent("lost"));
	}

	/// <summary>
	/// A click sends the controller's eventName after expanding it, so open{get=level} becomes
	/// open4. A child without an event name passes its click to the controller above it. The
	/// expected order shows that a click sends the linked controllers' events before its own. It
	/// also shows that linking parent to linked makes the linked controller send the parent's event
	/// as well.
	/// </summary>
	[Fact]
	public void AClickSendsTheExpandedEventOrBubblesToTheParentController()
	{
		GUIScreen screen = Make("inicioScreen").AddComponent<GUIScreen>();
		GameObject button = Make("button", parent: screen.transform);
		button.AddComponent<GUIText>();
		GUIController parent = button.AddComponent<GUIController>();
		parent.eventName = "open{get=level}";
		GameObject child = Make("child", parent: button.transform);
		child.AddComponent<GUIText>();
		child.AddComponent<GUIController>();
		GameObject other = Make("other", parent: screen.transform);
		other.AddComponent<GUIText>();
		GUIController linked = other.AddComponent<GUIController>();
		linked.eventName = "linkedClick";
		parent.linkedControllers = new GUIBaseController[] { linked };
		GUIScreen.set("level", "4");
		Frames(2);

		// OnMouseUpAsButton is the engine's message for a mouse button released over the object it
		// was pressed on; here it is delivered by hand.
		button.SendMessage("OnMouseUpAsButton", null);
		child.SendMessage("OnMouseUpAsButton", null);
		Assert.Equal(new[] { "open4", "open4" }, events);

		events.Clear();
		parent.triggerClick(true);
		linked.triggerClick(true);
		Assert.Equal(new[] { "linkedClick", "open4", "open4", "linkedClick" }, events);

		// A controller in no screen still starts, links, and sends its click to the shared listener.
		GameObject free = Make("free");
		free.AddComponent<GUIText>();
		GUIController loose = free.AddComponent<GUIController>();
		loose.eventName = "looseClick";
		loose.linkedControllers = new GUIBaseController[] { linked };
		Frames(2);
		events.Clear();
		loose.triggerClick(true);
		Assert.Equal(new[] { "linkedClick", "looseClick" }, events);
	}

	/// <summary>
	/// The hud and the controller set no mouse-over values, so those come from the shared screen
	/// named in useScreenSharedStylesOf; mouse-out values come from the controller's own styles.
	/// Setting onMouseOutTexture to null with onMouseOutStyles on clears the texture instead of
	/// restoring outTexture. The unset out texture colour leaves the picture white.
	/// </summary>
	[Fact]
	public void HoverTakesTheColoursAndTexturesOfTheStylesChain()
	{
		GUIScreen shared = Make("sharedStyles").AddComponent<GUIScreen>();
		Texture over = new Texture(), outTexture = new Texture();
		Color red = new Color(1, 0, 0, 1), blue = new Color(0, 0, 1, 1);
		shared.defaultStyles = new GUIBaseController.GUIControllerStyles {
			onMouseOverStyles = true, onMouseOverTextColor = red, onMouseOverTextureColor = blue, onMouseOverTexture = over };
		GUIScreen screen = Make("hud").AddComponent<GUIScreen>();
		screen.defaultStyles = new GUIBaseController.GUIControllerStyles { useScreenSharedStylesOf = shared };
		GameObject button = Make("button", parent: screen.transform);
		GUIText text = button.AddComponent<GUIText>();
		GUITexture picture = button.AddComponent<GUITexture>();
		picture.texture = outTexture;
		GUIController control = button.AddComponent<GUIController>();
		control.styles = new GUIBaseController.GUIControllerStyles { onMouseOutStyles = true, onMouseOutTextColor = blue, onMouseOutTexture = null };
		Frames(2);

		button.SendMessage("OnMouseEnter", null);
		Assert.Equal(red, text.color);
		Assert.Equal(blue, picture.color);
		Assert.Same(over, picture.texture);

		button.SendMessage("OnMouseExit", null);
		Assert.Equal(blue, text.color);
		Assert.Equal(Color.white, picture.color);
		Assert.Null(picture.texture);
	}

	/// <summary>
	/// Each get_ accessor takes the screen and an original value. Styles with nothing set hand back
	/// the original, and a value in the screen's defaultStyles is used while useScreenSharedStyles
	/// is on. Turning that off gives the original again even though the screen still holds 480.
	/// </summary>
	[Fact]
	public void StylesWithoutOwnValuesFallBackThroughTheScreenToTheOriginal()
	{
		GUIBaseController.GUIControllerStyles own = new GUIBaseController.GUIControllerStyles();
		GUIScreen screen = Make("hud").AddComponent<GUIScreen>();
		Color grey = new Color(0.5f, 0.5f, 0.5f, 1);
		Texture original = new Texture();
		Assert.Equal(grey, own.get_onMouseOverTextColor(screen, grey));
		Assert.Same(original, own.get_onMouseOutTexture(screen, original));
		Assert.Equal(640, own.get_targetScreenWidth(screen, 640));

		// The screen's styles name the screen itself as their shared source; the width, unset
		// there, still falls back to 640.
		screen.defaultStyles = new GUIBaseController.GUIControllerStyles { targetScreenHeight = 480, useScreenSharedStylesOf = screen };
		Assert.Equal(480, own.get_targetScreenHeight(screen, 100));
		Assert.Equal(640, own.get_targetScreenWidth(screen, 640));
		own.useScreenSharedStyles = false;
		Assert.Equal(100, own.get_targetScreenHeight(screen, 100));
	}

	/// <summary>
	/// Both conditions must hold for the controller to show. The assertions show conditions are not
	/// rechecked every frame. One frame after coins goes from 3 to 10 the controller is still
	/// hidden, and within 32 more frames it shows. Changing mode to easy hides it again within 33
	/// frames.
	/// </summary>
	[Fact]
	public void ConditionsShowTheControllerOnlyWhileEveryStoredValueHolds()
	{
		BuildMenu("inicio");
		GUIController control = controls["inicio"];
		// greater compares as numbers: as text, 10 would sort before 5, yet 10 counts as greater
		// than 5. textEqual needs mode to be exactly hard.
		control.conditions = new[] {
			new GUIBaseController.GUIControllerConditions { condition = GUIBaseController.GUIControllerConditionType.greater, playerPrefVariableName = "coins", playerPrefVariableValue = "5" },
			new GUIBaseController.GUIControllerConditions { condition = GUIBaseController.GUIControllerConditionType.textEqual, playerPrefVariableName = "mode", playerPrefVariableValue = "hard" } };
		GUIScreen.set("coins", "3");
		GUIScreen.set("mode", "hard");
		Frames(40);
		Assert.False(Shown("inicio"));
		GUIScreen.set("coins", "10");
		Frames(1);
		Assert.False(Shown("inicio"));
		Frames(32);
		Assert.True(Shown("inicio"));
		GUIScreen.set("mode", "easy");
		Frames(33);
		Assert.False(Shown("inicio"));
	}

	/// <summary>
	/// For each type the first value makes the condition hold against n = 5 or t = abc, and the
	/// second makes it fail. For example, greater with 4 holds because 5 &gt; 4, and fails with 5.
	/// A key missing from storage leaves the controller shown and logs a message.
	/// </summary>
	[Fact]
	public void EachConditionTypeComparesTheStoredValue()
	{
		BuildMenu("inicio");
		GUIController control = controls["inicio"];
		GUIScreen.set("n", "5");
		GUIScreen.set("t", "abc");
		var types = new Dictionary<GUIBaseController.GUIControllerConditionType, string[]> {
			{ GUIBaseController.GUIControllerConditionType.equal, new[] { "5", "4" } },
			{ GUIBaseController.GUIControllerConditionType.different, new[] { "4", "5" } },
			{ GUIBaseController.GUIControllerConditionType.greater, new[] { "4", "5" } },
			{ GUIBaseController.GUIControllerConditionType.less, new[] { "6", "5" } },
			{ GUIBaseController.GUIControllerConditionType.greaterOrEqual, new[] { "5", "6" } },
			{ GUIBaseController.GUIControllerConditionType.lessOrEqual, new[] { "5", "4" } },
			{ GUIBaseController.GUIControllerConditionType.textEqual, new[] { "abc", "ab" } },
			{ GUIBaseController.GUIControllerConditionType.textDifferent, new[] { "ab", "abc" } } };
		foreach (var type in types)
			for (int i = 0; i < 2; i++)
			{
				// Types whose names start with text compare the text key t; the others compare the
				// numeric key n.
				string name = type.Key.ToString().StartsWith("text") ? "t" : "n";
				control.conditions = new[] { new GUIBaseController.GUIControllerConditions { condition = type.Key, playerPrefVariableName = name, playerPrefVariableValue = type.Value[i] } };
				// 33 frames, one more than the 32 after which the previous test saw a change take
				// effect, so the result is read only after a recheck.
				Frames(33);
				// triggerConditions must report true only for the holding value; for the failing
				// one, only the visibility is checked.
				Assert.True(control.triggerConditions() || i == 1, type.Key + " " + type.Value[i]);
				Assert.Equal(i == 0, Shown("inicio"));
			}
		control.conditions = new[] { new GUIBaseController.GUIControllerConditions { condition = GUIBaseController.GUIControllerConditionType.equal, playerPrefVariableName = "missing", playerPrefVariableValue = "1" } };
		Frames(33);
		Assert.True(Shown("inicio"));
		Assert.True(Logged("'missing' does not exist in PlayerPrefs object"));
	}

	/// <summary>
	/// Label text is the expanded controlName, expanded again when its screen is shown or when
	/// refreshFilters gets that screen's name. The vip label sits under main but follows inicio
	/// because its guiScreen points there, so refreshing inicio updates it. An empty control name
	/// leaves the text as it was.
	/// </summary>
	[Fact]
	public void LabelsShowTheirExpandedNameAndFollowTheirScreensFilters()
	{
		BuildMenu("inicio");
		// A default screen made before its labels: one named in the inspector, one whose screen
		// is set to another.
		GUIScreen.set("who", "Zoe");
		GUIScreen main = Make("mainScreen").AddComponent<GUIScreen>();
		// refreshFilters("main") finds this screen, so the {default} part is not part of the name
		// it is looked up by.
		main.screenName = "main{default}";
		GUIText hello = Make("hello", parent: main.transform).AddComponent<GUIText>();
		hello.gameObject.AddComponent<GUIController>().controlName = "Hi {get=who}";
		GUIText vip = Make("vip", parent: main.transform).AddComponent<GUIText>();
		GUIController vipLabel = vip.gameObject.AddComponent<GUIController>();
		vipLabel.controlName = "{if=vip}VIP{endif}";
		vipLabel.guiScreen = screens["inicio"];
		Frames(3);
		Assert.Equal("Hi Zoe", hello.text);
		GUIScreen.set("who", "Max");
		GUIScreen.refreshFilters("main");
		Assert.Equal("Hi Max", hello.text);

		GUIController label = controls["inicio"];
		GUIText text = label.GetComponent<GUIText>();
		text.text = "static";
		// {get=stars=0} gives 0 until stars is stored, and showing the screen replaces the earlier
		// static text.
		label.setControlName("Stars: {get=stars=0}");
		GUIScreen.setint("vip", 1);
		GUIScreen.showOnlyScreen("inicio");
		Assert.Equal("Stars: 0", text.text);
		Assert.Equal("VIP", vip.text);
		GUIScreen.setint("stars", 12);
		GUIScreen.setint("vip", 0);
		GUIScreen.refreshFilters("inicio");
		Assert.Equal("Stars: 12", text.text);
		Assert.Equal("", vip.text);

		label.setControlName(string.Empty);
		GUIScreen.refreshFilters("inicio");
		Assert.Equal("Stars: 12", text.text);
	}
}
