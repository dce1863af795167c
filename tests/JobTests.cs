/*
 * Each xUnit test starts from scene 0 as the example host builds it, holds keys for a counted
 * number of 1/60 s frames and checks the player, camera, scenes and HUD that result. The shared
 * Play base does the start, and sounds are counted from the printed lines. NextLevel presses n and
 * waits 245 frames, so several tests walk through many loads.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of shared/JOBS.md, in its order.
/// </summary>
public class JobTests : Play {

	[Fact]
	public void StartBuildsTheTitleAndTheFirstScriptsOutliveLoads() {
		foreach (string name in new[] { "MotherBrain", "GreenPlayer", "Main Camera", "Music", "Canvas", "Level" }) Assert.NotNull(GameObject.Find(name));
		Assert.Equal("Player", player.tag);
		GameController keptGame = game;
		Controller keptPlayer = player;
		CameraFollow keptCam = cam;
		player.startPosition = new Vector2(3, 3);
		NextLevel();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Same(keptGame, game);
		Assert.Same(keptPlayer, GameObject.Find("GreenPlayer").GetComponent<Controller>());
		Assert.Same(keptCam, cam);
		// The scene's copy of the player handed its spawn point on.
		Assert.Equal(0f, player.startPosition.y);
		Assert.Equal(0f, player.transform.position.x);
		// Host builds Music only for scene 0, so the one found here came through the load.
		Assert.NotNull(GameObject.Find("Music"));
	}

	[Fact]
	public void ArrowsRunAtRunSpeedAndReleaseStops() {
		Frames(40, "right");
		Assert.Equal(player.runSpeed, velocity.x);
		Assert.True(player.GetComponent<Animator>().GetBool("Walking"));
		Assert.True(player.transform.localScale.x < 0);
		Assert.Equal(2, Played("walkLeft") + Played("walkRight"));
		Frames(1);
		Assert.Equal(0f, velocity.x);
		Assert.False(player.GetComponent<Animator>().GetBool("Walking"));
	}

	[Fact]
	public void FireOneOnTheGroundJumps() {
		Frames(1, "fire1");
		Frames(1);
		Assert.Equal(player.jumpVel, velocity.y);
		Assert.Equal(1, Played("jump"));
		Frames(10);
		Assert.False(player.grounded);
		Assert.True(player.GetComponent<Animator>().GetBool("Jumping"));
		Assert.True(player.transform.position.y > 1);
	}

	[Fact]
	public void DashRunsFromDashSpeedDownToRunSpeedOnceInTheAir() {
		player.a_dash = true;
		Frames(1, "right", "fire2");
		Frames(2, "right");
		Assert.InRange(velocity.x, player.runSpeed + 1, player.dashSpeed);
		Assert.Equal(0f, player.rigidbody2D.gravityScale);
		Assert.True(player.lockKeys);
		Assert.Equal(1, Played("dash"));
		Frames(20, "right");
		Assert.Equal(player.grav, player.rigidbody2D.gravityScale);
		Assert.True(player.transform.FindChild("Particles").particleSystem.particleCount > 0);

		Frames(1, "fire1");
		Frames(5);
		Frames(1, "left", "fire3");
		Frames(25, "left");
		// A second fire3 press within the same air time must not dash again, so the count stays at
		// two.
		Frames(1, "left", "fire3");
		Frames(2);
		Assert.Equal(2, Played("dash"));
		Assert.Equal(player.grav, player.rigidbody2D.gravityScale);
	}

	[Fact]
	public void TouchingLooseRespawnsCountsADeathAndMovesTheCamera() {
		// Spikes sit at x -4; 60 frames running left reach them.
		Frames(60, "left");
		Assert.Equal(1, Played("die"));
		Assert.Equal(1, game.GetDeath());
		Assert.Equal(new Vector2(0, 0).ToString(), ((Vector2)player.transform.position).ToString());
		Assert.True(player.lockKeys);
		Assert.Equal(0f, cam.transform.position.x);
		Assert.Equal(-10f, cam.transform.position.z);
		Frames(1);
		Assert.False(player.lockKeys);
	}

	[Fact]
	public void TouchingWinFadesThenLoadsTheNextScene() {
		// The goal is at x 15, past the door that the button at x 7 opens.
		Frames(200, "right");
		Assert.Equal(1, Played("win"));
		Assert.Equal(1, game.GetLevel());
		Assert.Null(GameObject.Find("Canvas"));
		Assert.Null(GameObject.Find("Level"));
		Assert.True(player.lockKeys);
		Assert.InRange(Camera.main.backgroundColor.r, 0.5f, 0.99f);
		Frames(245, "right");
		Assert.Equal(1, Played("music"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Level"));
		Assert.Equal(0.25f, Camera.main.backgroundColor.g, 3);
	}

	[Fact]
	public void AfterLevelEighteenTheTitleShowsItsSecondText() {
		GameObject music = GameObject.Find("Music");
		// 19 loads from the title go through scenes 1 to 18 and back to 0.
		for (int i = 0; i < 19; i++) NextLevel();
		Assert.Contains("COMPLETE!", Printed);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(0, game.GetLevel());
		Assert.True(game.hasCompleted);
		Assert.NotNull(GameObject.Find("Second"));
		Assert.Null(GameObject.Find("First"));
		Assert.Equal(84 / 255f, Camera.main.backgroundColor.g, 3);
		Assert.Equal(0f, cam.rotate);
		Assert.Equal(1f, cam.bouncyness);
		// The title's own Music went, so the kept one is the only one.
		Object.Destroy(music);
		Assert.Null(GameObject.Find("Music"));
	}

	[Fact]
	public void TheExampleSkipsWithNAndStopsAtEscape() {
		// One frame with n, 245 idle frames, then escape quits, so the last line, 60 right, is
		// never read and three status lines print.
		Host.Run(new StringReader("1 n\n245\n1 escape\n60 right\n"));
		string[] lines = Printed.Split('\n');
		Assert.Equal(3, System.Array.FindAll(lines, line => line.StartsWith("scene")).Length);
		Assert.Contains("scene 1 level 1 |", Printed);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheButtonOpensItsDoorOnce() {
		// 110 frames running right cross the button at x 7 and pass the door at x 10.
		Frames(110, "right");
		GameObject door = GameObject.Find("Door");
		Assert.False(door.GetComponent<SpriteRenderer>().enabled);
		Assert.False(door.GetComponent<BoxCollider2D>().enabled);
		Assert.True(player.transform.position.x > 10.5f);
		// Placed at -0.3, the button sits 0.1 lower once pressed and stays there.
		Assert.Equal(-0.4f, GameObject.Find("Button").transform.position.y, 3);
		Frames(60, "left");
		Frames(60, "right");
		Assert.Equal(1, Played("button"));
		Assert.Equal(-0.4f, GameObject.Find("Button").transform.position.y, 3);
	}

	[Fact]
	public void TheHudShowsDeathsAndATimerThatADeathRestarts() {
		// 90 frames plus the constructor's one make a little over 1.5 s, so the timer shows one
		// whole second.
		Frames(90);
		Assert.StartsWith("00:01:", GUI.drawn[0]);
		Frames(60, "left");
		Assert.Equal("1", GameObject.Find("Deaths").GetComponent<TextMesh>().text);
		Assert.StartsWith("00:00:", GUI.drawn[0]);
	}

	[Fact]
	public void LevelTextsFollowProgress() {
		for (int level = 1; level <= 13; level++) {
			NextLevel();
			// Levels 1 to 6 show First, 7 to 12 Second and 13 Third, one text at a time.
			string shown = level < 7 ? "First" : level < 13 ? "Second" : "Third";
			foreach (string text in new[] { "First", "Second", "Third" }) Assert.Equal(text == shown, GameObject.Find(text) != null);
		}
	}

	[Fact]
	public void TheCameraFollowsAndKeepsItsLevelSettingsAcrossLoads() {
		Frames(60, "right");
		Frames(120);
		// After 120 still frames the camera and player x agree when rounded to one decimal.
		Assert.Equal(player.transform.position.x, cam.transform.position.x, 1);
		Assert.Equal(-10f, cam.transform.position.z);
		NextLevel();
		NextLevel();
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(2f, cam.bouncyness);
		Assert.Equal(-40f, cam.rotate);
		Assert.Equal(0.01f, cam.glitchChance);
		Frames(60);
		Assert.True(cam.transform.rotation.eulerAngles.z < 20);
	}

	[Fact]
	public void DecorSpinsAndSorts() {
		Transform pill = GameObject.Find("Pill").transform;
		float angle = pill.rotation.eulerAngles.z;
		Frames(60);
		// 60 frames are one second, in which the pill turns 60 degrees.
		Assert.Equal(60f, pill.rotation.eulerAngles.z - angle, 2);
		Assert.Equal("UI", GameObject.Find("Deaths").GetComponent<MeshRenderer>().sortingLayerName);
		Assert.Equal(-2, player.transform.FindChild("Particles").particleSystem.renderer.sortingOrder);
	}
}
