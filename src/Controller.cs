/*
 * Drives the player each frame: reads the horizontal axis and fire buttons, sets rigidbody
 * velocity, starts jump and dash coroutines, and squashes the sprite by speed. The a_ flags,
 * switched on level by level by GameController, add random behaviour such as walking instead of
 * running, unrequested dashes, delayed jumps and varying air-jump counts; Reset turns them off.
 * lockKeys is shared state: dashes, respawns and level transitions set it to block input. One
 * instance persists across scenes, and a scene's own copy hands over its position as the spawn
 * point and removes itself.
 */
using UnityEngine;
using System.Collections;

public class Controller : MonoBehaviour {

	#region Singleton stuff... Controller Is Persistent! :)
	private static Controller _instance;
	public static Controller instance{
		get { 
			// Lazy lookup for callers that reach instance before any Awake has run; it needs a
			// Controller in the loaded scene.
			if (_instance == null) {
				_instance = FindObjectOfType<Controller>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}
	void Awake(){
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (this);
		} else if (this != _instance) {
			// A newly loaded scene brings its own player, so its placement becomes the persistent
			// player's spawn point before the duplicate is destroyed.
			_instance.startPosition = transform.position;
			_instance.resetPosition();
			Destroy (gameObject);
		}
	}
	#endregion

	#region vars
	[Header("misc")]
	public GameObject groundA;
	public GameObject groundB;
	public bool grounded;
	public Vector2 startPosition;
	public bool noMove = true;
	public bool lockKeys;
	public AudioClip failSound;
	public float grav;

	[Header("walk/run")]
	public bool a_walkSometimes;
	public float runWeight = 0.9f;
	public float runSpeed = 6;
	public float walkSpeed = 3;
	public float currentSpeed;
	public bool a_slip;
	public float damp = 0.95f;
	public bool a_accel;
	public float accel = 0.2f;
	public AudioClip walkLeftSound;
	public AudioClip walkRightSound;

	[Header("jump")]
	public bool a_doubleJumping;
	public int airJumpsAvail;
	public int airJumpsDone;
	public float jump2Weight = 0.8f;
	public float jump3Weight = 0.1f;
	public bool a_jumpDelay;
	public float maxJumpWeight = 0.1f;
	public float jumpVel = 10;
	public bool a_fallFast;
	public bool a_fuckedJumping;
	public AudioClip jumpSound;

	[Header("dash")]
	public bool a_randDash;
	public bool edge;
	public float dashWeight = 0.1f;
	public float edgeWeight = 0.33f;
	public int dashesAvailable;
	public bool a_dash;
	public float dashSpeed = 20;
	[Header("dash")]
	private Vector3 scale;
	public AudioClip dashSound;

	//Animation
	private Animator animator;

#endregion
	

	void Start () {
		// startPosition is where resetPosition returns; grav keeps the editor gravity so a dash,
		// which zeroes gravity, can restore it.
		startPosition = transform.position;
		scale = transform.localScale;
		animator = GetComponent<Animator>();
		grav = rigidbody2D.gravityScale;
	}

	/// <summary>
	/// Turns all a_ flags off and sets the tuning values back to fixed numbers; GameController
	/// calls it when level 1 begins.
	/// </summary>
	public void Reset(){

		a_walkSometimes = false;
		runWeight = 0.9f;
		runSpeed = 6;
		walkSpeed = 3;
		a_slip = false;
		damp = 0.95f;
		a_accel = false;
		accel = 0.2f;
		a_doubleJumping = false;
		airJumpsAvail = 0;
		airJumpsDone = 0;
		jump2Weight = 0.8f;
		jump3Weight = 0.1f;
		a_jumpDelay = false;
		maxJumpWeight = 0.1f;
		jumpVel = 10;
		a_fallFast = false;
		a_fuckedJumping = false;
		a_randDash = false;
		dashWeight = 0.1f;
		edge = false;
		edgeWeight = 0.25f;
		dashesAvailable = 0;
		dashSpeed = 20;
		a_dash = false;
	}

	/// <summary>
	/// Stretches the sprite wide by horizontal speed over dashSpeed and tall by upward speed over
	/// jumpVel, easing 30% toward the target each frame; e.g. x velocity 10 with dashSpeed 20
	/// targets 1.2 times the rest width.
	/// </summary>
	void Juice(){
		Vector3 sc = scale;
		sc.x *= 1.4f; //dash
		sc.y *= 0.6f;
		Vector3 targetScale = Vector3.Lerp(scale, sc, Mathf.Abs(rigidbody2D.velocity.x) / dashSpeed);
		transform.localScale = Vector3.Lerp(transform.localScale, targetScale, 0.3f);

		if (rigidbody2D.velocity.y > 0) {
			sc = scale;
			sc.x *= 0.3f; //jump
			sc.y *= 1.7f;
			targetScale = Vector3.Lerp(scale, sc, Mathf.Abs(rigidbody2D.velocity.y) / jumpVel);
			transform.localScale = Vector3.Lerp(transform.localScale, targetScale, 0.3f);
		}

		if (Input.GetAxis ("Horizontal") != 0) {
			float dir = Mathf.Sign(Input.GetAxis("Horizontal"));
			// Facing is stored in the sign of the rest scale's x, set opposite to the input sign,
			// so the lerps above carry a turn into localScale gradually.
			scale.x = -dir * Mathf.Abs(scale.x);
		} 
	}
	
	void Update () {
		Juice();

		// After a respawn or level transition locks input, it unlocks only once no key is held and
		// the axis is back at zero.
		if (!Input.anyKey && Input.GetAxis("Horizontal") == 0) {
			lockKeys = false;
		}

		Collider2D groundCheck = Physics2D.OverlapArea(groundA.transform.position, groundB.transform.position);

		// Without a_accel a step of 10 reaches the configured speeds within one frame.
		float tempAccel = a_accel? accel : 10;

		// noMove lets this run once per press, so run-or-walk and the random dash are rolled at
		// the start of each movement.
		if (Input.GetAxis ("Horizontal") != 0 && noMove && !lockKeys) {

			animator.SetBool("Walking", true);

			noMove = false;

			// With a_walkSometimes a press walks with chance 1 - runWeight, 10% at the default
			// 0.9.
			if (Random.value < runWeight || !a_walkSometimes){
				currentSpeed = runSpeed;
			} else {
				audio.PlayOneShot(failSound);
				currentSpeed = walkSpeed;
			}

			// On an edge zone the unrequested dash chance uses edgeWeight instead of dashWeight;
			// both are zero without a_randDash.
			float localDashWeight = a_randDash? dashWeight: 0;
			if (edge) localDashWeight = a_randDash? edgeWeight: 0;
			if (Random.value < localDashWeight){
				Dash(Input.GetAxis("Horizontal"));
				audio.PlayOneShot(failSound);
			}
			
		} else if (Input.GetAxis ("Horizontal") == 0) {
			noMove = true;
			animator.SetBool("Walking", false);
		}


		float currSpeed = currentSpeed;
		// Falling raises the speed cap by a tenth per unit of fall speed, up to double; falling at
		// 5 with speed 6 gives 9.
		if (rigidbody2D.velocity.y < 0 && a_fallFast) {
			currSpeed = Mathf.Clamp(currentSpeed * (Mathf.Abs(rigidbody2D.velocity.y) / 10 + 1), 0, currentSpeed * 2);
		}


		if (groundCheck){
			grounded = true;
			animator.SetBool("Jumping", false);
		} else {
			grounded = false;
			animator.SetBool("Jumping", true);
		}

		if (!lockKeys) {
			if (Input.GetAxis ("Horizontal") < -0.05f) {
				Vector2 vel = rigidbody2D.velocity;
				// Clamping to the range -currSpeed to 0 zeroes any rightward motion at once.
				vel.x = Mathf.Clamp (vel.x - tempAccel, -currSpeed, 0);
				rigidbody2D.velocity = vel;
			} else if (Input.GetAxis ("Horizontal") > 0.05f) {
				Vector2 vel = rigidbody2D.velocity;
				vel.x = Mathf.Clamp (vel.x + tempAccel, 0, currSpeed);
				rigidbody2D.velocity = vel;
			} else {
				Vector2 vel = rigidbody2D.velocity;
				// With a_slip the x velocity decays by damp each frame, 5% per frame at 0.95;
				// otherwise the body stops dead.
				vel.x = a_slip ? vel.x * damp : 0;
				rigidbody2D.velocity = vel;
			}

			// A ground dash refills the single air dash and rerolls air jumps; in the air one
			// stored dash can be spent.
			if (Input.GetButtonDown ("Fire3") || Input.GetButtonDown ("Fire2")) {
				if (grounded){
					Dash (Input.GetAxis("Horizontal"));
					dashesAvailable = 1;
					airJumpCheck();
				} else if (dashesAvailable > 0){
					dashesAvailable -= 1;
					Dash(Input.GetAxis("Horizontal"));
				}
			}
			if (Input.GetButtonDown ("Fire1")) {
				if (grounded){
					airJumpCheck();
				}
				StartCoroutine(jump());
			}
		}
	}

	/// <summary>
	/// Rolls the air jumps: with a_fuckedJumping, below jump2Weight gives one, above 1 -
	/// jump3Weight two, otherwise zero (80%, 10%, 10% at defaults); else one. Without
	/// a_doubleJumping, none.
	/// </summary>
	void airJumpCheck(){
		dashesAvailable = 1;
		airJumpsDone = 0;
		float tempWeight = Random.value;
		if (tempWeight < jump2Weight || !a_fuckedJumping) {
			airJumpsAvail = 1;
		} else if (tempWeight > (1 - jump3Weight)) {
			airJumpsAvail = 2;
		} else {
			airJumpsAvail = 0;
		}
		
		if (!a_doubleJumping) {
			airJumpsAvail = 0;
		}
	}

	IEnumerator jump(){
		// grounded is checked after the optional delay, so a press just before leaving a ledge can
		// become an air jump or nothing.
		yield return new WaitForSeconds(a_jumpDelay ? Random.value * maxJumpWeight : 0);
		if (grounded) {
			audio.PlayOneShot(jumpSound);
			Vector2 vel = rigidbody2D.velocity;
			vel.y = jumpVel;
			rigidbody2D.velocity = vel;
		} else if (airJumpsAvail > 0) {
			audio.PlayOneShot(jumpSound);
			airJumpsAvail -= 1;
			airJumpsDone += 1;
			Vector2 vel = rigidbody2D.velocity;
			vel.y = jumpVel;
			rigidbody2D.velocity = vel;
			if (airJumpsDone == 2){
				audio.PlayOneShot(failSound);
			}
		} else if (airJumpsDone == 0 && a_doubleJumping) {
			audio.PlayOneShot(failSound);
		}
		yield return null;
	}

	void Dash(float dir){
		// Only the sign of the axis is used, and a zero axis or a_dash off cancels the dash.
		if (dir == 0 || !a_dash) return;
		StartCoroutine(DashCoroutine(Mathf.Sign(dir)));

	}

	/// <summary>
	/// After the same optional delay as jumps, holds gravity at zero and input locked for 0.3
	/// seconds while x velocity eases from dashSpeed to runSpeed, then restores gravity from grav.
	/// </summary>
	IEnumerator DashCoroutine(float dir){
		yield return new WaitForSeconds(a_jumpDelay ? Random.value * maxJumpWeight : 0);
		audio.PlayOneShot(dashSound);
		lockKeys = true;
		rigidbody2D.gravityScale = 0;
		Vector2 vel1 = new Vector2(dashSpeed * dir, 0);
		Vector2 vel2 = new Vector2(runSpeed * dir, 0);
		float time = 0;
		float targetTime = 0.3f;
		int emit = 0;
		while (targetTime > time) {
			time += Time.deltaTime;
			rigidbody2D.velocity = Vector2.Lerp(vel1, vel2, time/targetTime);
			transform.FindChild("Particles").gameObject.particleSystem.Emit(emit++ % 3 - 1);
			yield return null;
		}
		lockKeys = false;
		rigidbody2D.gravityScale = grav;
	}

	/// <summary>
	/// Locks input until keys are released, so a held key does not move the player right after
	/// respawning.
	/// </summary>
	public void resetPosition(){
		transform.position = startPosition;
		rigidbody2D.velocity = new Vector2(0, 0);
		lockKeys = true;

		animator.SetBool("Jumping", false);
		animator.SetBool("Walking", false);

	}

	/// <summary>
	/// DashTrigger calls onEdge and offEdge as the player enters and leaves its zone.
	/// </summary>
	public void onEdge(){
		edge = true;
	}

	public void offEdge(){
		edge = false;
	}

	public void walkLeft(){
		audio.PlayOneShot(walkLeftSound, 0.1f);
	}

	public void walkRight(){
		audio.PlayOneShot(walkRightSound, 0.1f);
	}
}
