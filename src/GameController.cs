/*
 * Keeps game state across scenes: death count, timer, level number and completion flag. Trigger
 * calls died and nextLevel; died zeroes the timer and respawns the player, while nextLevel removes
 * the scene's Canvas and Level objects, applies that level's player and camera settings, and runs
 * a four-second transition before loading the next scene. Settings pile up, since each case
 * changes only some fields and only level 1 calls player.Reset. The n key skips a level and Escape
 * quits.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {

	#region Singleton stuff...
	private static GameController _instance;
	public static GameController instance{
		get { 
			if (_instance == null) {
				_instance = FindObjectOfType<GameController>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}
	

	/// <summary>
	/// The first instance survives scene loads and later copies destroy their own object, so the
	/// counters carry over.
	/// </summary>
	void Awake(){
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (this);
		} else if (this != _instance) {
			Destroy (gameObject);
		}
	}
	#endregion

	int death;
	float time;
	int level;
	public bool hasCompleted;
	bool changingLevel;

	Controller player;
	CameraFollow cam;

	void Start () {
		// The reference stays usable after scene loads because the player object is kept alive by
		// the Controller singleton.
		player = GameObject.Find("GreenPlayer").GetComponent<Controller>();
		cam = Camera.main.GetComponent<CameraFollow>();
	}
	
	void Update () {
		// The timer counts the seconds since start or since the last death, which zeroes it.
		time += Time.deltaTime;
		if (Input.GetKeyDown("n")) nextLevel();
		if (Input.GetKeyDown(KeyCode.Escape)) Application.Quit();

	}

	public void died() {
		time = 0;
		death += 1;
		player.resetPosition();
		cam.Die();
	}

	public int GetDeath() {
		return death;
	}

	public float GetTime() {
		return time;
	}

	public void nextLevel() {
		// One transition at a time: a press during the fade does not count a second level.
		if (changingLevel) return;
		changingLevel = true;
		Destroy (GameObject.Find ("Canvas"));
		Destroy ( GameObject.Find("Level"));
		// level counts transitions, not scenes: scenes cycle 1 to 6 while level runs to 19, and
		// the switch sets up the level being entered.
		level += 1;
		switch (level) {
		case 1:
			// Level 1 starts from a clean player, so a run after completion, which sets level back
			// to 0, keeps no earlier flags.
			player.Reset();
			break;
		case 2:
			//walkSomentimes
			player.a_walkSometimes = true;
			//slip
			player.a_slip = true;
			player.damp = 0.80f;
			//newGlitchStuff
			cam.glitchRange = 0.1f;
			cam.glitchChance = 0.01f;
			cam.glitchTimeMax = 0.01f;
			//ERP COMBO
			cam.bouncyness = 2.0f;
			cam.transform.rotation = Quaternion.Euler(new Vector3(0,0,20));
			cam.rotate = -40;
			break;
		case 3:
			//doubleJumping
			player.a_doubleJumping = true;
			//jumpDelay
			player.a_jumpDelay = true;
			player.damp = 0.82f;
			player.maxJumpWeight = 0.1f;
			//newGlitchStuff
			cam.glitchRange = 0.1f;
			cam.glitchChance = 0.02f;
			cam.glitchTimeMax = 0.02f;
			cam.transform.rotation = Quaternion.Euler(Vector3.zero);
			cam.rotate = 20;
			break;
		case 4:
			//fastfall
			player.a_fallFast = true;
			player.damp = 0.84f;
			player.maxJumpWeight = 0.11f;
			cam.glitchRange = 0.2f;
			cam.glitchChance = 0.03f;
			cam.glitchTimeMax = 0.03f;
			cam.transform.rotation = Quaternion.Euler(Vector3.zero);
			cam.rotate = -45;
			cam.rotateDamping = 0.001f;
			break;
		case 5:
			//dash
			player.a_dash = true;
			//badJump
			player.a_fuckedJumping = true;
			player.damp = 0.86f;
			player.maxJumpWeight = 0.12f;
			cam.glitchRange = 0.2f;
			cam.glitchChance = 0.04f;
			cam.glitchTimeMax = 0.04f;
			cam.transform.rotation = Quaternion.Euler(new Vector3(0,0,-15));
			cam.rotate = 0;
			cam.rotateDamping = 0.001f;
			break;
		case 6:
			player.damp = 0.88f;
			player.maxJumpWeight = 0.14f;
			cam.glitchRange = 0.3f;
			cam.glitchChance = 0.05f;
			cam.glitchTimeMax = 0.05f;
			cam.rotate = -40;
			cam.rotateDamping = 0.001f;
			cam.transform.rotation = Quaternion.Euler(Vector3.zero);
			cam.rotate = 20;
			break;
		case 7:
			player.a_randDash = true;
			player.damp = 0.9f;
			player.maxJumpWeight = 0.16f;
			cam.bouncyness = 3;
			cam.transform.rotation = Quaternion.Euler(Vector3.zero);
			cam.rotate = -40;
			break;
		case 8:
			player.edge = true;
			player.maxJumpWeight = 0.17f;
			cam.transform.rotation = Quaternion.Euler(Vector3.zero);
			cam.rotate = 30;
			break;
		case 9:
			player.maxJumpWeight = 0.18f;
			cam.transform.rotation = Quaternion.Euler(Vector3.zero);
			cam.rotate = -10;
			break;
		case 10:
			player.maxJumpWeight = 0.2f;
			cam.transform.rotation = Quaternion.Euler(Vector3.zero);
			cam.rotate = 25;
			break;
		case 11:
			cam.transform.rotation = Quaternion.Euler(new Vector3(0,0,22.5f));
			cam.rotate = -45;
			break;
		case 12:
			cam.transform.rotation = Quaternion.Euler(Vector3.zero);
			cam.rotate = -40;
			break;
		case 13:
			//BOSS LEVEL
			player.damp = 0.95f;
			player.maxJumpWeight = 0.5f;
			player.edgeWeight = 0.45f;
			
			break;
		case 14:
			cam.transform.rotation = Quaternion.Euler(Vector3.zero);
			cam.rotate = -20;
			break;
		case 15:
			cam.transform.rotation = Quaternion.Euler(Vector3.zero);
			cam.rotate = 15;
			break;
		case 16:
			cam.transform.rotation = Quaternion.Euler(Vector3.zero);
			cam.rotate = -20;
				break;
		case 17:
			cam.transform.rotation = Quaternion.Euler(Vector3.zero);
			cam.rotate = 15;
				break;
		case 18:
			cam.transform.rotation = Quaternion.Euler(Vector3.zero);
			cam.rotate = -10;
				break;
		}
		StartCoroutine (NextLevelCoroutine());
	}

	/// <summary>
	/// For four seconds it relocks input and zeroes velocity every frame so the player stays put,
	/// fades the background from white to the old colour with green raised by 0.05, and turns the
	/// camera 0.02 degrees per frame.
	/// </summary>
	IEnumerator NextLevelCoroutine(){
		Debug.Log (level);
		// Camera music starts when leaving scene 0 if it is not already playing.
		if (Application.loadedLevel == 0 && !cam.audio.isPlaying)
			cam.audio.Play();
		float time = 0;
		float targetTime = 4;
		Color col1 = Camera.main.camera.backgroundColor;
		Color col2 = col1;
		col1 = Color.white;
		col2.g += 0.05f;
		while (time < targetTime) {
			time += Time.deltaTime;
			player.lockKeys = true;
			player.rigidbody2D.velocity = new Vector2(0, 0);
			Camera.main.camera.backgroundColor = Color.Lerp(col1, col2, time / targetTime);
			Camera.main.transform.Rotate(new Vector3(0,0,0.02f));
			yield return null;
		}
		// Cleared before loading so the next scene's Win trigger can start another transition.
		changingLevel = false;
		// Entering level 19 ends the run: the counter resets, hasCompleted switches the title
		// text, and scene 0 loads.
		if (level == 19) {
			Debug.Log("COMPLETE!");
			cam.Reset();
			Camera.main.camera.backgroundColor = new Color(84/255.0f, 84/255.0f, 84/255.0f);
			level = 0;
			hasCompleted = true;
			Application.LoadLevel(0);

			//YOU WIN
		} else {

			int nextLvlToLoad = 0;
			// Scenes 1 to 6 play in order and then repeat; from scene 6 the next is scene 1.
			if (Application.loadedLevel < 6) {
				nextLvlToLoad = Application.loadedLevel + 1;
			} else {
				nextLvlToLoad = 1;
			}
			Application.LoadLevel(nextLvlToLoad);
		}
	}

	public int GetLevel() {
		return level;
	}
}
