/*
 * Tests check that each level switches on its own set of player and camera handicaps, and that
 * those handicaps change running, jumping, dashing and camera motion. Each test drives play
 * through the base class's Frames calls, then reads player, cam, velocity and the Played counts.
 * AirJumps and Overshoot run a fixed input sequence and reduce it to one number, so a test can
 * compare that number before and after a handicap is set.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests : Play {

	[Fact]
	public void NextLevelSetsEachLevelsHandicaps() {
		player.a_dash = true;
		NextLevel();
		Assert.False(player.a_dash);
		NextLevel();
		Assert.True(player.a_walkSometimes && player.a_slip);
		Assert.Equal(0.8f, player.damp);
		Assert.Equal(0.01f, cam.glitchTimeMax);
		NextLevel();
		NextLevel();
		Assert.True(player.a_doubleJumping && player.a_jumpDelay && player.a_fallFast);
		Assert.Equal(0.001f, cam.rotateDamping);
		NextLevel();
		Assert.True(player.a_dash && player.a_fuckedJumping);
		Assert.Equal(0.12f, player.maxJumpWeight);
		// Eight more levels (6 to 13) make thirteen NextLevel calls in all, after which
		// loadedLevel is expected to wrap back to 1.
		for (int level = 6; level <= 13; level++) NextLevel();
		Assert.True(player.a_randDash && player.edge);
		Assert.Equal(0.45f, player.edgeWeight);
		Assert.Equal(3f, cam.bouncyness);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void HandicapsChangeTheRun() {
		player.a_walkSometimes = true;
		// With runWeight at zero, walking is expected to win every roll, so the speed settles at
		// walkSpeed and one "fail" is counted.
		player.runWeight = 0;
		Frames(5, "right");
		Assert.Equal(player.walkSpeed, velocity.x);
		Assert.Equal(1, Played("fail"));
		player.a_slip = true;
		player.damp = 0.8f;
		Frames(1);
		// One frame with no input and slip on scales the walk speed by damp: walkSpeed times 0.8.
		Assert.Equal(player.walkSpeed * 0.8f, velocity.x, 3);
		player.a_slip = false;
		player.a_accel = true;
		Frames(1);
		Frames(3, "left");
		// Three frames of left input give -3 times accel, so speed is expected to build by accel
		// each frame.
		Assert.Equal(-3 * player.accel, velocity.x, 3);
	}

	[Fact]
	public void FallingFastRaisesTheCapUpToTwice() {
		player.transform.position = new Vector3(0, 20, 0);
		Frames(20, "right");
		Assert.Equal(player.runSpeed, velocity.x);
		player.a_fallFast = true;
		Frames(1, "right");
		// For example, falling at velocity.y -5 gives a cap of runSpeed times 1.5, and the cap
		// stops at twice runSpeed.
		Assert.Equal(player.runSpeed * (-velocity.y / 10 + 1), velocity.x, 3);
		Frames(20, "right");
		Assert.Equal(player.runSpeed * 2, velocity.x);
	}

	// Jumps from the ground, presses jump three times in the air, lands; counts the air jumps.
	static int AirJumps() {
		int jumps = 0;
		Frames(1, "fire1");
		Frames(5);
		for (int i = 0; i < 3; i++) {
			Frames(1, "fire1");
			Frames(1);
			// An air jump counts only if vertical velocity equals jumpVel exactly, one frame after
			// the press.
			if (velocity.y == player.jumpVel) jumps++;
		}
		// The 240 frames let the player land, so the next call starts again from the ground.
		Frames(240);
		return jumps;
	}

	[Fact]
	public void AirJumpsFollowTheRoll() {
		Assert.Equal(0, AirJumps());
		Assert.Equal(0, Played("fail"));
		player.a_doubleJumping = true;
		Assert.Equal(1, AirJumps());
		player.a_fuckedJumping = true;
		player.jump2Weight = 0;
		player.jump3Weight = 1;
		Assert.Equal(2, AirJumps());
		Assert.Equal(1, Played("fail"));
		player.jump3Weight = 0;
		Assert.Equal(0, AirJumps());
		// The fail count goes from 1 to 4 because all three refused presses each add one.
		Assert.Equal(4, Played("fail"));
	}

	[Fact]
	public void RandomDashUsesEdgeWeightInsideTheZone() {
		player.a_dash = true;
		player.a_randDash = true;
		player.dashWeight = 0;
		player.edgeWeight = 1;
		// Thirty-five frames of running right are expected to reach the edge zone.
		Frames(35, "right");
		Assert.True(player.edge);
		Assert.Equal(0, Played("dash"));
		Frames(1);
		Frames(3, "right");
		Assert.Equal(1, Played("dash"));
		Assert.Equal(1, Played("fail"));
		Frames(60, "right");
		Assert.False(player.edge);
	}

	[Fact]
	public void OnlyABouncyCameraOvershoots() {
		Assert.True(Overshoot() < 0.01f);
		cam.bouncyness = 3;
		Assert.True(Overshoot() > 0.1f);
	}

	// Runs right, stops, and gives how far the camera swings past the player.
	static float Overshoot() {
		Frames(15, "right");
		// Starting at -1 keeps the result below both thresholds if the camera stays behind the
		// player.
		float most = -1;
		for (int i = 0; i < 120; i++) {
			Frames(1);
			most = System.Math.Max(most, cam.transform.position.x - player.transform.position.x);
		}
		return most;
	}
}
