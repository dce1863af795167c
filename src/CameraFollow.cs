using UnityEngine;

public class CameraFollow : MonoBehaviour {

	#region Singleton stuff... CameraFollow Is Persistent!
	private static CameraFollow _instance;

	void Awake(){
		if (_instance == null) {
			_instance = this;
			// The level settings and the background tint are kept across scene loads.
			DontDestroyOnLoad (this);
		} else if (this != _instance) {
			Destroy (gameObject);
		}
	}
	#endregion

	public float glitchRange;
	public float glitchChance;
	public float glitchTimeMax;
	public float bouncyness = 1;
	public float rotate;
	public float rotateDamping = 0.01f;

	private float stiffness = 5;
	private Vector3 followPosition;
	private Vector3 followVelocity;
	private Vector3 glitchOffset;
	private float glitchTime;

	void Start () {
		followPosition = transform.position;
	}

	void Update () {
		Vector3 target = Controller.instance.transform.position;
		target.z = followPosition.z;
		// A damped spring: bouncyness 1 settles without overshoot, 2 and 3 overshoot more.
		followVelocity += ((target - followPosition) * (stiffness * stiffness) - followVelocity * (2 * stiffness / bouncyness)) * Time.deltaTime;
		followPosition += followVelocity * Time.deltaTime;

		if (Random.value < glitchChance) {
			glitchTime = Random.value * glitchTimeMax;
			glitchOffset = new Vector3(Random.Range(-glitchRange, glitchRange), Random.Range(-glitchRange, glitchRange), 0);
		}
		// A glitch shows at least the frame it starts in.
		transform.position = glitchTime > 0 ? followPosition + glitchOffset : followPosition;
		glitchTime -= Time.deltaTime;

		float angle = Mathf.LerpAngle(transform.rotation.eulerAngles.z, rotate, rotateDamping);
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
	}

	/// <summary>
	/// Goes straight onto the respawned player, with no follow speed left and no glitch.
	/// </summary>
	public void Die(){
		Vector3 target = Controller.instance.transform.position;
		followPosition = new Vector3(target.x, target.y, followPosition.z);
		followVelocity = Vector3.zero;
		glitchTime = 0;
		transform.position = followPosition;
	}

	/// <summary>
	/// Back to the level-one values.
	/// </summary>
	public void Reset(){
		glitchRange = 0;
		glitchChance = 0;
		glitchTimeMax = 0;
		glitchTime = 0;
		bouncyness = 1;
		rotateDamping = 0.01f;
		rotate = 0;
		transform.rotation = Quaternion.Euler(Vector3.zero);
	}
}
