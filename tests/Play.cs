using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game in the example's scene 0 and plays it with held keys through the stand-in's frames.
/// </summary>
public abstract class Play {
	StringWriter output = new StringWriter();

	protected Play() {
		Console.SetOut(output);
		Engine.Start(Host.Build);
		Engine.Step();
	}

	protected static void Frames(int count, params string[] keys) {
		for (int i = 0; i < count; i++) Engine.Step(keys);
	}

	// Press n, then wait out the four second fade and the load.
	protected static void NextLevel() {
		Frames(1, "n");
		Frames(245);
	}

	protected static Controller player => Controller.instance;
	protected static GameController game => GameObject.Find("MotherBrain").GetComponent<GameController>();
	protected static CameraFollow cam => Camera.main.GetComponent<CameraFollow>();
	protected static Vector2 velocity => player.rigidbody2D.velocity;

	// How often a sound has played since the start.
	protected int Played(string sound) => Regex.Matches(Printed, "sound " + sound + "\n").Count;

	protected string Printed => output.ToString();
}
