/*
 * Drives MenuScene's screens and GUIExclusive elements by triggering shared events and stepping
 * frames. It checks which screen is shown, what was logged, which levels were loaded and how many
 * star clones exist. BuildGame creates five screens, a camera, a one-clip sound bank and
 * GUIExample2, and installs a scene builder so every level load creates a player and a Game-type
 * exclusive element. ExclusiveListener records the load and unload notifications a GUIExclusive
 * sends to its notify list.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Notified by a GUIExclusive, as the scripts on its notify list are.
public class ExclusiveListener : MonoBehaviour, GUIExclusiveInterface
{
	/// <summary>
	/// Records the notifications in the order they arrive.
	/// </summary>
	public List<string> calls = new List<string>();
	public void onGUIExclusiveLoad() { calls.Add("load"); }
	public void onGUIExclusiveUnload() { calls.Add("unload"); }
}

// Exclusive elements and GUIExample2's menu flow, on the game's five screens.
public class MenuFlowTests : MenuScene
{
	/// <summary>
	/// Set by the scene builder each time a level is loaded.
	/// </summary>
	private BasicGameControllerTest player;

	// The menu, a camera, a star prefab, the sound bank and GUIExample2; a loaded level holds a
	// player and a GUIExclusive of type Game.
	private void BuildGame()
	{
		BuildMenu("inicio", "ingame", "loading", "levelfailed", "levelcompleted");
		Make("camera", "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
		GameObject sounds = Make("sounds");
		sounds.AddComponent<AudioSource>();
		sounds.AddComponent<SoundBankControl>().sounds = new[] { new AudioClip { name = "star" } };
		Make("game").AddComponent<GUIExample2>().starPrefab = Make("starPrefab");
		EngineHost.sceneBuilder = level =>
		{
			GameObject body = Make("player", "Player");
			body.AddComponent<Rigidbody2D>();
			player = body.AddComponent<BasicGameControllerTest>();
			player.banner = Make("banner");
			Make("level" + level).AddComponent<GUIExclusive>().type = GUIExclusive.ElementType.Game;
		};
		Frames(1);
	}

	/// <summary>
	/// True when the named screen is the only one shown, or, for a null name, when no screen is
	/// shown.
	/// </summary>
	private static bool ShownOnly(MenuFlowTests scene, string name)
	{
		foreach (string screen in scene.controls.Keys)
			if (scene.Shown(screen) != (screen == name)) return false;
		return true;
	}

	private static int Stars()
	{
		return System.Array.FindAll((GameObject[])Object.FindObjectsOfType(typeof(GameObject)), go => go.name == "starPrefab(Clone)").Length;
	}

	/// <summary>
	/// Counts the log lines containing the text, not the occurrences.
	/// </summary>
	private static int Count(string text) { return EngineHost.log.FindAll(line => line.Contains(text)).Count; }

	[Fact]
	public void ExclusiveElementsKeepOneLivePerTypeAndNotifyTheirScripts()
	{
		List<string> events = new List<string>();
		GUIScreen.sharedEventListener = name => { if (name != "onUpdate") events.Add(name); return true; };
		ExclusiveListener listener = Make("listener").AddComponent<ExclusiveListener>();
		GUIExclusive first = Make("menu1").AddComponent<GUIExclusive>();
		// The null entry in the notify list is passed over; only the listener records calls.
		first.notifyGameObjects = new[] { listener.gameObject, null };
		Frames(1);
		Assert.Same(first, GUIExclusive.element_menu);
		Assert.Equal(new[] { "load" }, listener.calls);
		Assert.Equal(new[] { "onLoad", "onLoad" }, events);

		events.Clear();
		GUIExclusive game = Make("game").AddComponent<GUIExclusive>();
		game.type = GUIExclusive.ElementType.Game;
		Make("menu2").AddComponent<GUIExclusive>();
		// A second menu element destroys the first (a destroyed object compares equal to null),
		// while the Game element lives alongside it.
		Frames(1);
		Assert.True(first == null);
		Assert.Same(game, GUIExclusive.element_game);
		Assert.Equal("menu2", GUIExclusive.element_menu.gameObject.name);
		Assert.Equal(new[] { "load", "unload" }, listener.calls);
		Assert.Equal(new[] { "onLoad", "onUnload", "onUnload", "onLoad" }, events);

		Assert.True(GUIExclusive.LoadLevel(3) && GUIExclusive.LoadLevel("bonus"));
		Assert.Equal(new[] { "3", "bonus" }, EngineHost.loadedLevels);
	}

	[Fact]
	public void LoadingALevelShowsTheLoadingScreenThenLoadsItsSceneAndResumesTheGame()
	{
		BuildGame();
		GUIScreen.setint("lastworld", 2);
		GUIScreen.setint("lastlevel", 3);
		GUIScreen.sharedTriggerEvent("loadLevel");
		// The loading screen shows at once, and the scene loads one frame later.
		Assert.True(ShownOnly(this, "loading"));
		Assert.Empty(EngineHost.loadedLevels);

		Frames(1);
		// World 2, level 3 loads scene "13". Input and resume follow one frame after the load.
		Assert.Equal(new[] { "13" }, EngineHost.loadedLevels);
		Assert.False(Logged("gameEnableInput"));
		Frames(1);
		Assert.Same(player, GUIScreen.gameInterface);
		Assert.True(Logged("BasicGameControllerTest.gameEnableInput") && Logged("BasicGameControllerTest.gameResume"));
		Assert.True(ShownOnly(this, null));
		Assert.Equal(1, Count("onLoad completed"));
	}

	[Fact]
	public void PauseMenuStopsTheGameAndEscapeResumesInGameOrQuitsOnTheMainScreen()
	{
		BuildGame();
		// This player exists before any level load, so the pause event has a game to stop.
		Make("player").AddComponent<BasicGameControllerTest>();
		Frames(1);

		GUIScreen.sharedTriggerEvent("menuShow");
		Assert.True(ShownOnly(this, "ingame"));
		Assert.True(Logged("BasicGameControllerTest.gameDisableInput") && Logged("BasicGameControllerTest.gamePause"));

		// Escape while in game closes the pause menu and resumes without quitting.
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.ReleaseKey(KeyCode.Escape);
		Frames(1);
		Assert.True(Logged("[resume game]") && Logged("BasicGameControllerTest.gameResume"));
		Assert.True(ShownOnly(this, null));
		Assert.Equal(0, EngineHost.quitCount);

		GUIScreen.showOnlyScreen("inicio");
		// On the main screen, space is logged as unhandled and Escape quits.
		EngineHost.PressKey(KeyCode.Space);
		EngineHost.ReleaseKey(KeyCode.Space);
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.ReleaseKey(KeyCode.Escape);
		Frames(1);
		Assert.True(Logged("[keySpace pressed but screen inicio does not handle it]"));
		Assert.Equal(1, EngineHost.quitCount);
	}

	[Fact]
	public void LevelEndShowsItsScreenAndSpawnsEachStarInTurnUntilTheScreenChanges()
	{
		BuildGame();
		GUIScreen.sharedTriggerEvent("levelFailed");
		Assert.True(ShownOnly(this, "levelfailed"));

		GUIScreen.sharedTriggerEvent("levelCompletedWith2Stars");
		Assert.True(ShownOnly(this, "levelcompleted"));
		// The first star spawns on the 25th frame with its sound, and the second 25 frames later.
		// A two-star result never reaches a third.
		Frames(24);
		Assert.Null(EngineHost.Find("starPrefab(Clone)"));
		Frames(1);
		Assert.Equal(new Vector3(-1f, 1f, -5f), EngineHost.Find("starPrefab(Clone)").transform.position);
		Assert.Equal(1, Stars());
		Assert.Equal(1, Count("AudioSource.PlayOneShot star"));
		Frames(25);
		Assert.Equal(2, Stars());
		Assert.Equal(2, Count("AudioSource.PlayOneShot star"));
		Frames(50);
		Assert.Equal(0, Count("[STAR 3]"));

		// Leaving the screen removes the spawned stars.
		GUIScreen.showOnlyScreen("inicio");
		Frames(1);
		Assert.Equal(0, Stars());
	}

	[Fact]
	public void NextRestartAndBackLoadTheRightLevel()
	{
		BuildGame();
		GUIScreen.setint("lastworld", 2);
		GUIScreen.setint("lastlevel", 4);
		GUIScreen.sharedTriggerEvent("nextLevel");
		Frames(2);
		GUIScreen.sharedTriggerEvent("restartLevel");
		Frames(2);
		GUIScreen.setint("lastlevel", 10);
		GUIScreen.sharedTriggerEvent("nextLevel");
		Frames(2);
		GUIScreen.setint("lastworld", 0);
		GUIScreen.sharedTriggerEvent("nextLevel");
		Frames(2);
		// Next from world 2, level 4 loads 15, and restart reloads 15. Next from level 10 loads
		// 20, and next from world 0 loads 1 and sets both counters to 1.
		Assert.Equal(new[] { "15", "15", "20", "1" }, EngineHost.loadedLevels);
		Assert.Equal(1, GUIScreen.getint("lastworld", 0));
		Assert.Equal(1, GUIScreen.getint("lastlevel", 0));

		GUIScreen.sharedTriggerEvent("goBackLevelSelect");
		Assert.True(ShownOnly(this, "inicio"));
		// Going back to level select shows inicio and loads scene "0".
		Assert.Equal("0", EngineHost.loadedLevels[4]);
	}

	[Fact]
	public void SkillsCostStarsAndAreResetWhenTheStarsDoNotCoverThem()
	{
		BuildGame();
		GUIScreen.setint("stars", 10);
		string[] skills = { "velocity", "obey", "vision", "silent", "grip" };
		int[] levels = { 2, 1, 2, 0, 3 };
		for (int i = 0; i < skills.Length; i++)
		{
			GUIScreen.setint("skill_" + skills[i], levels[i]);
			GUIScreen.sharedTriggerEvent(skills[i]);
		}
		// With 10 stars, velocity at level 2 costs 7 and obey costs 1, leaving 2. Vision at level
		// 2 is not covered, so it and every later skill are reset to 0.
		Assert.Equal(new[] { 2, 1, 0, 0, 0 }, System.Array.ConvertAll(skills, s => GUIScreen.getint("skill_" + s, -1)));
		Assert.Equal(new[] { 7, 1, 0, 0, 0 }, System.Array.ConvertAll(skills, s => GUIScreen.getint("skill_" + s + "_cost", -1)));
		Assert.Equal(2, GUIScreen.getint("freestars", -1));

		// grip at level 1 costs 1, leaving 2 − 1 = 1 free star.
		GUIScreen.setint("skill_grip", 1);
		GUIScreen.sharedTriggerEvent("grip");
		Assert.Equal(1, GUIScreen.getint("skill_grip_cost", -1));
		Assert.Equal(1, GUIScreen.getint("freestars", -1));
	}
}
