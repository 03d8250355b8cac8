/*
 * Checks the player's level controller, the simpler finish script, the breakable and enemy
 * scripts, the sound scripts and the ad manager against the host's log and the stored values.
 * Every event reaches the events list through a shared listener set in the constructor. Player
 * builds a player with a rigidbody, an inactive banner and the interstitial flag. Hit drives one
 * breakable script through its message, then checks its animator flag, the points posted to a
 * PointsCounter and how many frames the object lasts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Receives the points that enemies and breakables post, as a score keeper in the scene would.
public class PointsCounter : MonoBehaviour
{
	public List<int> points = new List<int>();
	/// <summary>
	/// The notification's data is cast to int, so whatever posts to this message must send an int.
	/// </summary>
	void IncrementarPuntos(Notification notification) { points.Add((int)notification.data); }
}

// The player's controllers, the level's breakables and enemies, sounds and the ad stand-in.
public class PlayerAndPluginTests : Scene
{
	private List<string> events = new List<string>();

	public PlayerAndPluginTests()
	{
		// Every event name is recorded and reported as handled.
		GUIScreen.sharedEventListener = name => { events.Add(name); return true; };
	}

	private static Collider2D Tagged(string tag) { return Make(tag, tag).AddComponent<Collider2D>(); }

	private static BasicGameControllerTest Player(bool intersticial)
	{
		GameObject player = Make("player", "Player");
		player.AddComponent<Rigidbody2D>();
		BasicGameControllerTest controller = player.AddComponent<BasicGameControllerTest>();
		controller.banner = Make("banner");
		// Inactive at first, so DeadlyContactFailsTheLevelAndShowsTheBanner can see the player
		// turn it on.
		controller.banner.SetActive(false);
		controller.intersticial = intersticial;
		Frames(1);
		return controller;
	}

	/// <summary>
	/// The run's key is built from lastworld and lastlevel, here stars_world2_level3. The total of
	/// 4 matches the 2 already saved for world 1 level 1 plus this run's 2. Reaching the finish
	/// marks the level completed, sends an event naming the star count and makes the body
	/// kinematic.
	/// </summary>
	[Fact]
	public void PlayerCountsStarsAndSavesTheBestRunAtTheFinish()
	{
		GUIScreen.setint("lastworld", 2);
		GUIScreen.setint("lastlevel", 3);
		GUIScreen.setint("stars_world1_level1", 2);
		BasicGameControllerTest player = Player(false);
		Assert.Same(player, GUIScreen.gameInterface);

		player.SendMessage("OnTriggerEnter2D", Tagged("star"));
		player.SendMessage("OnTriggerEnter2D", Tagged("star"));
		player.SendMessage("OnTriggerEnter2D", Tagged("finish"));

		Assert.Equal(2, GUIScreen.getint("stars_world2_level3", 0));
		Assert.Equal(4, GUIScreen.getint("stars", 0));
		Assert.Equal("true", GUIScreen.get("completed_world2_level3"));
		Assert.Equal(new[] { "levelCompletedWith2Stars" }, events);
		Assert.True(player.GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(Logged("showing interstitial"));
	}

	/// <summary>
	/// Without lastworld and lastlevel the keys use world 0 and level 0. A run with no stars does
	/// not lower the saved 3 and creates no stars total.
	/// </summary>
	[Fact]
	public void AWorseRunKeepsTheSavedBestAndZeroStarsSendsThePlainEvent()
	{
		GUIScreen.setint("stars_world0_level0", 3);
		BasicGameControllerTest player = Player(false);
		player.SendMessage("OnTriggerEnter2D", Tagged("finish"));

		Assert.Equal(3, GUIScreen.getint("stars_world0_level0", 0));
		Assert.False(GUIScreen.has("stars"));
		Assert.Equal("true", GUIScreen.get("completed_world0_level0"));
		Assert.Equal(new[] { "levelCompleted" }, events);
	}

	[Fact]
	public void DeadlyContactFailsTheLevelAndShowsTheBanner()
	{
		BasicGameControllerTest player = Player(false);
		player.SendMessage("OnTriggerEnter2D", Tagged("deadly"));

		Assert.Equal(new[] { "levelFailed" }, events);
		Assert.True(player.banner.activeSelf);
		Assert.True(player.GetComponent<Rigidbody2D>().isKinematic);
	}

	/// <summary>
	/// The interstitial is loaded when the player starts and shown at the finish. A second show
	/// finds none ready, so each load serves one showing.
	/// </summary>
	[Fact]
	public void InterstitialIsPreparedAtStartAndShownAtTheFinish()
	{
		BasicGameControllerTest player = Player(true);
		Assert.True(Logged("interstitial loaded for ad unit YOUR_AD_UNIT_ID"));

		player.SendMessage("OnTriggerEnter2D", Tagged("finish"));
		Assert.True(Logged("showing interstitial of ad unit YOUR_AD_UNIT_ID"));

		EasyGoogleMobileAds.GetInterstitialManager().ShowInterstitial();
		Assert.True(Logged("no interstitial is ready"));
	}

	/// <summary>
	/// A finish before any star sends nothing and leaves the body free. Each star followed by a
	/// finish sends a completion naming the stars so far, but the fourth finish, with 4 stars,
	/// sends no event. The deadly contact then fails the level and makes the body kinematic.
	/// </summary>
	[Fact]
	public void SimpleLevelEndCountsStarsAndNamesTheCompletion()
	{
		GameObject body = Make("player", "Player");
		body.AddComponent<Rigidbody2D>();
		finish end = body.AddComponent<finish>();

		end.SendMessage("OnTriggerEnter2D", Tagged("finish"));
		Assert.Empty(events);
		Assert.False(body.GetComponent<Rigidbody2D>().isKinematic);

		for (int stars = 1; stars <= 4; stars++)
		{
			end.SendMessage("OnTriggerEnter2D", Tagged("star"));
			end.SendMessage("OnTriggerEnter2D", Tagged("finish"));
		}
		end.SendMessage("OnTriggerEnter2D", Tagged("deadly"));
		Assert.Equal(new[] { "levelCompletedWith1Stars", "levelCompletedWith2Stars", "levelCompletedWith3Stars", "levelFailed" }, events);
		Assert.True(body.GetComponent<Rigidbody2D>().isKinematic);
	}

	// Delivers the hit from an object with that tag, then checks the flag, the points and that
	// the object lasts its delay.
	private static void Hit<T>(string message, string tag, string flag, int points, float delay, Action<T> setUp = null) where T : MonoBehaviour, new()
	{
		// Reset first, because one test calls this helper many times and each call must start from
		// an empty host.
		EngineHost.Reset();
		PointsCounter counter = Make("score").AddComponent<PointsCounter>();
		// The counter receives points under the IncrementarPuntos message name, through the
		// default notification center.
		NotificationCenter.DefaultCenter().AddObserver(counter, "IncrementarPuntos");
		GameObject target = Make(typeof(T).Name);
		Animator animator = target.AddComponent<Animator>();
		target.AddComponent<Rigidbody2D>();
		T script = target.AddComponent<T>();
		if (setUp != null) setUp(script);
		Frames(1);

		// Collision messages carry a Collision2D whose object has the tag; other messages get a
		// tagged collider, or null when no tag is given, as for OnMouseDown.
		if (message == "OnCollisionEnter2D") target.SendMessage(message, new Collision2D { gameObject = Make(tag, tag) });
		else target.SendMessage(message, tag != null ? Tagged(tag) : null);

		if (flag != null) Assert.True(animator.GetBool(flag), typeof(T).Name);
		Assert.Equal(points > 0 ? new[] { points } : new int[0], counter.points);
		if (delay > 0f)
		{
			// The delay is counted at 32 frames a second. For 0.4 s, ceil(12.8) = 13, so the
			// object must still exist after 12 frames and be gone after the 13th. With no delay it
			// must already be gone.
			Frames((int)Math.Ceiling(delay * 32f) - 1);
			Assert.True(target != null, typeof(T).Name + " removed too early");
			Frames(1);
		}
		Assert.True(target == null, typeof(T).Name + " not removed");
	}

	/// <summary>
	/// enemy is given both sight points, and destroycasa gets a crate that goes with it. The tags
	/// show what each script answers: shoot for most, Player for fake, margen for Destructor, and a
	/// mouse press for touchdestroy and siClickaShare.
	/// </summary>
	[Fact]
	public void BreakablesAndEnemiesAnimateScoreAndGoAfterTheirDelay()
	{
		Hit<enemy>("OnCollisionEnter2D", "shoot", "died", 1, 1f, e => e.sightStart = e.sightEnd = Make("sight").transform);
		Hit<enemyCupcake2>("OnTriggerEnter2D", "shoot", null, 5, 0f);
		Hit<destroyMadera>("OnCollisionEnter2D", "shoot", "roto", 5, 0.4f);
		Hit<destroyMadera>("OnTriggerEnter2D", "shoot", "roto", 5, 0.4f);
		GameObject crate = null;
		Hit<destroycasa>("OnCollisionEnter2D", "shoot", "roto", 10, 2f, house => house.caixa = crate = Make("crate"));
		// The crate was removed along with the house.
		Assert.True(crate == null);
		Hit<destroycasa>("OnTriggerEnter2D", "shoot", "roto", 10, 2f, house => house.caixa = Make("crate"));
		Hit<porex>("OnTriggerEnter2D", "shoot", "detecta", 0, 1.5f);
		Hit<porex2>("OnCollisionEnter2D", "shoot", null, 0, 0f);
		Hit<porex2>("OnTriggerEnter2D", "shoot", null, 0, 0f);
		Hit<fake>("OnTriggerEnter2D", "Player", "roto", 0, 3f);
		Hit<touchdestroy>("OnMouseDown", null, "died", 0, 1.5f);
		Hit<Destructor>("OnTriggerEnter2D", "margen", null, 0, 0f);
		Hit<siClickaShare>("OnMouseDown", null, null, 0, 1f);
	}

	/// <summary>
	/// A contact tagged Player removes the object for none of these scripts, even after 200 frames.
	/// </summary>
	[Fact]
	public void BreakablesIgnoreWhatIsNotAShot()
	{
		GameObject target = Make("enemy");
		target.AddComponent<Animator>();
		target.AddComponent<enemyCupcake2>();
		target.AddComponent<porex2>();
		target.AddComponent<Destructor>();
		target.SendMessage("OnTriggerEnter2D", Tagged("Player"));
		Frames(200);
		Assert.True(target != null);
	}

	/// <summary>
	/// The log order is the play order: star from the bank, crack from the stick, and coin and
	/// sparkle from the player's star. Then comes fanfare from the finish and two shots after the
	/// two touches.
	/// </summary>
	[Fact]
	public void SoundsPlayTheirNamedClips()
	{
		GameObject bank = Make("sounds");
		bank.AddComponent<AudioSource>();
		bank.AddComponent<SoundBankControl>().sounds = new[] { new AudioClip { name = "star" } };
		// An unknown clip name returns false and plays nothing.
		Assert.True(SoundBankControl.spawnSound("star"));
		Assert.False(SoundBankControl.spawnSound("boom"));

		GameObject stick = Make("stick");
		stick.AddComponent<AudioSource>();
		stick.AddComponent<paloSonido>().souns = new AudioClip { name = "crack" };
		stick.SendMessage("OnTriggerEnter2D", Tagged("shoot"));

		GameObject player = Make("player");
		player.AddComponent<AudioSource>();
		soPlayer sounds = player.AddComponent<soPlayer>();
		sounds.souns2 = new AudioClip { name = "shot" };
		sounds.souns3 = new AudioClip { name = "coin" };
		sounds.souns4 = new AudioClip { name = "sparkle" };
		sounds.completed = new AudioClip { name = "fanfare" };
		player.SendMessage("OnTriggerEnter2D", Tagged("star"));
		player.SendMessage("OnTriggerEnter2D", Tagged("finish"));
		EngineHost.touches.Add(new Touch());
		EngineHost.touches.Add(new Touch());
		Frames(2);

		Assert.Equal(new[] { "star", "crack", "coin", "sparkle", "fanfare", "shot", "shot" },
			EngineHost.log.FindAll(l => l.StartsWith("AudioSource.PlayOneShot ")).ConvertAll(l => l.Substring(24)));
		// 96 frames, three seconds at the 32 frames a second that Hit also counts with, after
		// which the stick is gone.
		Frames(3 * 32);
		Assert.True(stick == null);
	}
}
