// The engine's part, done with the engine stand-in: builds in code the objects that the game's and
// the input manager's scenes would hold, then runs a handful of frames. The output is the log
// that the scripts write.
using System;
using com.cytanor.InputManager;
using UnityEngine;
using Element = com.cytanor.InputManager.GInputManager.GInputManagerArrayElement;
using Kind = com.cytanor.InputManager.GInputManager.GInputManagerTypeOfArrayElement;

public static class Program
{
	/// <summary>
	/// Sets the tag and parent on each object; the default null parent leaves the object without a
	/// parent.
	/// </summary>
	private static GameObject Make(string name, string tag = "Untagged", Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent;
		return go;
	}

	public static void Main()
	{
		EngineHost.Reset();
		Console.WriteLine("== the game: menu, level 1-2, a star and the finish");
		GameObject menu = Make("menu");
		// Every screen gets one child button named after it plus Button, which EngineHost.Find
		// looks up below.
		foreach (string name in new[] { "inicio", "ingame", "loading", "levelfailed", "levelcompleted" })
		{
			GUIScreen screen = Make(name, parent: menu.transform).AddComponent<GUIScreen>();
			screen.screenName = name;
			GameObject button = Make(name + "Button", parent: screen.transform);
			button.AddComponent<GUIText>();
			button.AddComponent<GUIController>();
		}
		// Only the start screen's button gets an event; world 1 and level 2 here match the
		// stars_world1_level2 key read at the end.
		EngineHost.Find("inicioButton").GetComponent<GUIController>().eventName = "{set=lastworld=1}{set=lastlevel=2}loadLevel";
		Make("camera", "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
		GameObject sounds = Make("sounds");
		sounds.AddComponent<AudioSource>();
		sounds.AddComponent<SoundBankControl>().sounds = new[] { new AudioClip { name = "star" } };
		Make("game").AddComponent<GUIExample2>().starPrefab = Make("starPrefab");

		GameObject player = null, star = null, goal = null;
		// The builder writes into the captured player, star and goal locals, so the trigger
		// messages below reach the objects of the level built last.
		EngineHost.sceneBuilder = level =>
		{
			player = Make("player", "Player");
			player.AddComponent<Rigidbody2D>();
			player.AddComponent<BasicGameControllerTest>().banner = Make("banner");
			star = Make("star", "star");
			star.AddComponent<Collider2D>();
			goal = Make("finish", "finish");
			goal.AddComponent<Collider2D>();
			Make("level" + level).AddComponent<GUIExclusive>().type = GUIExclusive.ElementType.Game;
		};
		EngineHost.Frames(3);
		GUIScreen.showOnlyScreen("inicio");
		// Sent by name as a click would be; the frames that follow run whatever it sets off.
		EngineHost.Find("inicioButton").SendMessage("OnMouseUpAsButton", null);
		EngineHost.Frames(3);
		// Delivered directly to the player without physics, star before finish.
		player.SendMessage("OnTriggerEnter2D", star.GetComponent<Collider2D>());
		player.SendMessage("OnTriggerEnter2D", goal.GetComponent<Collider2D>());
		EngineHost.Frames(30);
		Console.WriteLine("stored stars: world1 level2 = " + GUIScreen.getint("stars_world1_level2", 0) + ", total = " + GUIScreen.getint("stars", 0));

		EngineHost.Reset();
		Console.WriteLine("== the input manager: arrow keys, space and a custom device");
		GInputManager manager = Make("input").AddComponent<GInputManager>();
		// An axis fed by two keys, a button, and a custom entry whose config names its type.
		manager.registeredInterfaces = new[] {
			new Element { interfaceType = Kind.axis, interfaceName = "Horizontal", interfaceConfigString = "source=key:right;source2=key:-left;showinmenu" },
			new Element { interfaceType = Kind.button, interfaceName = "Example 2", interfaceConfigString = "source=key:space;showinmenu" },
			new Element { interfaceType = Kind.custom, interfaceName = "Example 1", interfaceConfigString = "type=VirtualInterfaceExample;user1=value1;user2=2" } };
		Make("menu").AddComponent<GInputMenu>();
		GameObject logger = Make("logger");
		logger.AddComponent<VirtualInterfaceExampleLogger>();
		EngineHost.Frames(1);
		// Each key is held alone for 90 frames, read, then released before the next, so no two are
		// down together.
		foreach (KeyCode key in new[] { KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.Space })
		{
			EngineHost.PressKey(key);
			EngineHost.Frames(90);
			// Read through GInput, which hands each name to the interface registered under it.
			Console.WriteLine("held " + key + ": Horizontal = " + GInput.GetAxis("Horizontal") + ", Example 2 = " + GInput.GetButton("Example 2"));
			Console.Write(logger.GetComponent<GUIText>().text);
			EngineHost.ReleaseKey(key);
		}
	}
}
