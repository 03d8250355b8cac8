/*
 * Checks the 2D level behaviours by building objects with Make and either stepping frames or
 * sending engine messages directly. Results are read from positions, velocities and animator
 * flags, and from EngineHost's records of loaded scenes, opened addresses and menu events.
 */
using UnityEngine;
using Xunit;

// Level objects driven as a scene drives them: frames, triggers, collisions and clicks.
public class LevelObjectsTests : Scene
{
	[Fact]
	public void WalkingEnemyMovesAndTurnsWhenItsSightLineHitsSomething()
	{
		GameObject body = Make("enemy");
		body.AddComponent<Rigidbody2D>().velocity = new Vector2(0f, -3f);
		enemy walker = body.AddComponent<enemy>();
		walker.velocity = 2f;
		walker.sightStart = Make("sightStart").transform;
		walker.sightEnd = Make("sightEnd").transform;
		walker.sightStart.position = new Vector3(1f, 0f, 0f);
		walker.sightEnd.position = new Vector3(2f, 0f, 0f);

		Frames(1);
		// The walker sets x velocity to its speed of 2 and leaves the vertical -3 untouched.
		Assert.Equal(new Vector2(2f, -3f), body.GetComponent<Rigidbody2D>().velocity);
		Assert.False(walker.colliding);

		// A wall at 1.8 lies between the sight points at 1 and 2. The walker then reports
		// colliding, reverses its speed to -2 and mirrors its scale.
		Make("wall").AddComponent<Collider2D>().transform.position = new Vector3(1.8f, 0f, 0f);
		Frames(1);
		Assert.True(walker.colliding);
		Assert.Equal(-2f, walker.velocity);
		Assert.Equal(-1f, body.transform.localScale.x);
	}

	[Fact]
	public void TurretFiresAProjectileEveryDelayFlyingLeft()
	{
		GameObject projectile = Make("bullet");
		projectile.AddComponent<Rigidbody2D>();
		GameObject turret = Make("turret");
		turret.transform.position = new Vector3(4f, 1f, 0f);
		enemyfixed gun = turret.AddComponent<enemyfixed>();
		gun.projectile = projectile;
		gun.delay = 0.5f;
		gun.speedFactor = 3f;

		// With a 0.5 second delay no bullet exists after 16 frames, and the first appears on the
		// 17th.
		Frames(16);
		Assert.Null(EngineHost.Find("bullet(Clone)"));
		Frames(1);
		GameObject shot = EngineHost.Find("bullet(Clone)");
		Assert.NotNull(shot);
		Assert.Equal(new Vector3(4f, 1f, 0f), shot.transform.position);
		// The shot leaves from the turret's position flying left at speedFactor 3.
		Assert.Equal(new Vector2(-3f, 0f), shot.GetComponent<Rigidbody2D>().velocity);
		Frames(16);
		// One is subtracted for the template's own Rigidbody2D, leaving two fired shots after 16
		// more frames.
		Assert.Equal(2, Object.FindObjectsOfType(typeof(Rigidbody2D)).Length - 1);
	}

	[Fact]
	public void ShooterStaysAheadAndFiresWhileTwoTouchesAreHeld()
	{
		GameObject projectile = Make("bullet");
		projectile.AddComponent<Rigidbody2D>();
		GameObject player = Make("player");
		player.transform.position = new Vector3(10f, 2f, 0f);
		shooter gun = Make("gun").AddComponent<shooter>();
		gun.projectile = projectile;
		gun.personaje = player.transform;
		gun.speedFactor = 5f;

		EngineHost.touches.Add(new Touch { fingerId = 0 });
		Frames(1);
		// One touch moves the gun to 8 units ahead of the player (10 to 18) without firing.
		Assert.Equal(new Vector3(18f, 2f, 0f), gun.transform.position);
		Assert.Null(EngineHost.Find("bullet(Clone)"));

		EngineHost.touches.Add(new Touch { fingerId = 1 });
		Frames(1);
		GameObject shot = EngineHost.Find("bullet(Clone)");
		Assert.Equal(new Vector3(18f, 2f, 0f), shot.transform.position);
		// The expected velocity is 10 × 5 × 0.02 = 1 along x.
		Assert.Equal(new Vector2(10f * 5f * 0.02f, 0f), shot.GetComponent<Rigidbody2D>().velocity);
	}

	[Fact]
	public void CameraAndSeaFollowThePlayer()
	{
		GameObject player = Make("player");
		player.transform.position = new Vector3(3f, 4f, 0f);
		SeguirPersonaje follower = Make("camera").AddComponent<SeguirPersonaje>();
		follower.personaje = player.transform;
		follower.separacion = 1f;
		follower.separacionY = 0.5f;
		follower.transform.position = new Vector3(0f, 0f, -10f);
		mar sea = Make("sea").AddComponent<mar>();
		sea.player = player.transform;
		sea.transform.position = new Vector3(0f, -5f, 1f);

		Frames(1);
		// The camera keeps its z of -10, and the sea takes only the player's x, keeping its own y
		// and z.
		Assert.Equal(new Vector3(4f, 6.5f, -10f), follower.transform.position);
		Assert.Equal(new Vector3(3f, -5f, 1f), sea.transform.position);
	}

	[Fact]
	public void SceneButtonsLoadScenesSendTheMenuEventAndOpenAddresses()
	{
		string menuEvent = null;
		GUIScreen.sharedEventListener = name => { menuEvent = name; return true; };
		GameObject buttons = Make("buttons");
		buttons.AddComponent<inicio>();
		buttons.AddComponent<moreGames>();
		buttons.AddComponent<passLevel>();
		buttons.AddComponent<pause>();
		buttons.AddComponent<rate>();
		buttons.AddComponent<urlArkeeper>();
		buttons.AddComponent<urlZombi>();
		buttons.AddComponent<urlweb>();

		// One OnMouseDown reaches all eight components on the shared object.
		buttons.SendMessage("OnMouseDown", null);

		Assert.Equal(new[] { "test30-ui", "juegos" }, EngineHost.loadedLevels);
		Assert.Equal("menuShow", menuEvent);
		Assert.Equal(new[] {
			"https://play.google.com/store/apps/details?id=com.CyraRo.ninjasoggy",
			"https://play.google.com/store/apps/details?id=com.example.arkeeper",
			"https://play.google.com/store/apps/details?id=com.example.zombiesfarm",
			"http://gamestudio.example/" }, EngineHost.openedUrls);
	}

	[Fact]
	public void FinalStarsFlagTheirFirstStarAtTheFinish()
	{
		GameObject stars = Make("stars");
		Animator animator = stars.AddComponent<Animator>();
		stars.AddComponent<finalEstrellas>();

		// A collider tagged star leaves star1 unset; only the one tagged finish sets it.
		stars.SendMessage("OnTriggerEnter2D", Make("coin", "star").AddComponent<Collider2D>());
		Assert.False(animator.GetBool("star1"));
		stars.SendMessage("OnTriggerEnter2D", Make("goal", "finish").AddComponent<Collider2D>());
		Assert.True(animator.GetBool("star1"));
	}
}
