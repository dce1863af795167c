// The host's part, not the game's: it builds each scene's objects in code, as the engine would load them
// from the scene files, and plays the game with the keys typed on standard input.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Reads the typed commands from standard input until the input ends or escape quits the game.
Host.Run(Console.In);

public static class Host {

	/// <summary>
	/// x and y are local to the parent when one is given.
	/// </summary>
	static GameObject Make(string name, float x, float y, Transform parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Box(GameObject go, float width, float height, bool isTrigger) {
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = isTrigger;
		return go;
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// A 1x1 trigger box at height 0 under the level; its tag sets the outcome, Loose killing the
	/// player and Win ending the level.
	/// </summary>
	static void Trigger(string name, string tag, float x, Transform level) {
		GameObject go = Box(Make(name, x, 0, level), 1, 1, true);
		go.tag = tag;
		Trigger trigger = go.AddComponent<Trigger>();
		trigger.winSound = Clip("win");
		trigger.dieSound = Clip("die");
	}

	/// <summary>
	/// Builds scene 0 (the title) to 6: one layout serves them all.
	/// </summary>
	public static void Build(int scene) {
		// Runs again at each load; a kept script drops its new copy in Awake, as CameraFollow
		// does.
		Make("MotherBrain", 0, 0).AddComponent<GameController>();

		GameObject player = Box(Make("GreenPlayer", 0, 0), 1, 1, false);
		player.tag = "Player";
		player.AddComponent<Rigidbody2D>().gravityScale = 2;
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		// groundA and groundB are opposite corners of an area 0.1 high just under the player's
		// base at -0.5; with the player standing at y 0 it reaches into the Ground, whose top is
		// at -0.5.
		GameObject groundA = Make("groundA", -0.4f, -0.55f, player.transform);
		GameObject groundB = Make("groundB", 0.4f, -0.65f, player.transform);
		GameObject particles = Make("Particles", 0, 0, player.transform);
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<Renderer>();
		particles.AddComponent<particleLayer>();
		Controller controller = player.AddComponent<Controller>();
		controller.groundA = groundA;
		controller.groundB = groundB;
		controller.failSound = Clip("fail");
		controller.walkLeftSound = Clip("walkLeft");
		controller.walkRightSound = Clip("walkRight");
		controller.jumpSound = Clip("jump");
		controller.dashSound = Clip("dash");

		GameObject cam = Make("Main Camera", 0, 0);
		cam.transform.position = new Vector3(0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().backgroundColor = new Color(0.2f, 0.2f, 0.3f);
		cam.AddComponent<AudioSource>().clip = Clip("music");
		cam.AddComponent<CameraFollow>();

		if (scene == 0) Make("Music", 0, 0).AddComponent<Music>();

		GameObject canvas = Make("Canvas", 0, 0);
		GameObject deaths = Make("Deaths", 0, 0, canvas.transform);
		deaths.AddComponent<TextMesh>();
		deaths.AddComponent<MeshRenderer>();
		deaths.AddComponent<Layer>();
		foreach (string text in new[] { "First", "Second", "Third" }) {
			GameObject shown = Make(text, 0, 0, canvas.transform);
			shown.AddComponent<TextMesh>().text = text;
			shown.SetActive(text == "First");
		}
		canvas.AddComponent<UI>();
		canvas.AddComponent<TextChanger>();

		// Left of the spawn a Loose trigger; to the right an edge zone, a button, its door, a pill and the goal.
		Transform level = Make("Level", 0, 0).transform;
		// Centred at x 5 and 30 wide, the ground spans -10 to 20 with its top at -0.5, so the 1x1
		// player rests at y 0.
		Box(Make("Ground", 5, -1, level), 30, 1, false);
		Trigger("Spikes", "Loose", -4, level);
		Box(Make("Edge", 4, 0, level), 2, 2, true).AddComponent<DashTrigger>();
		GameObject door = Box(Make("Door", 10, 1, level), 1, 3, false);
		door.AddComponent<SpriteRenderer>();
		// 0.4 high at y -0.3, the button spans -0.5 to -0.1, sitting on the ground inside the
		// player's path.
		GameObject buttonObject = Box(Make("Button", 7, -0.3f, level), 1, 0.4f, true);
		buttonObject.AddComponent<AudioSource>();
		Button button = buttonObject.AddComponent<Button>();
		button.door = door.AddComponent<Door>();
		button.activateSound = Clip("button");
		GameObject pill = Make("Pill", 12, 0, level);
		pill.AddComponent<Rigidbody2D>().gravityScale = 0;
		pill.AddComponent<Pill>();
		Trigger("Goal", "Win", 15, level);
	}

	/// <summary>
	/// Starts the game, then steps it a line of input at a time: an optional frame count and the keys held.
	/// </summary>
	public static void Run(TextReader input) {
		Engine.Start(Build);
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A leading number is the frame count, else 1: "245" steps 245 frames with no keys, "1
			// n" one frame with n held.
			int frames = words.Length > 0 && int.TryParse(words[0], out int count) ? count : 1;
			// Every numeric word is dropped from the keys, not only the first.
			string[] keys = words.Where(word => !int.TryParse(word, out _)).ToArray();
			for (int i = 0; i < frames && !Engine.quit; i++) Engine.Step(keys);
			Console.WriteLine(Status());
		}
	}

	static string Status() {
		GameController game = GameObject.Find("MotherBrain").GetComponent<GameController>();
		Controller player = Controller.instance;
		Transform cam = Camera.main.transform;
		GameObject canvas = GameObject.Find("Canvas");
		// Lists the active texts under the Canvas, leaving out the death counter; while a finished
		// level fades there is no Canvas and the list is empty.
		string texts = canvas == null ? "" : string.Join(" ", canvas.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name != "Deaths").Select(t => t.GetComponent<TextMesh>().text));
		// The Vector2 casts print positions with two decimals.
		return $"scene {Application.loadedLevel} level {game.GetLevel()} | player {(Vector2)player.transform.position} velocity {player.rigidbody2D.velocity} {(player.grounded ? "grounded" : "in the air")}"
			+ $" | deaths {game.GetDeath()} | timer {string.Join(" ", GUI.drawn)} | texts {texts} | camera {(Vector2)cam.position} angle {cam.rotation.eulerAngles.z:0.0}";
	}
}
