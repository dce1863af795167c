/*
 * Reacts only to the player: a Win-tagged object plays its clip, advances the level and removes
 * itself; a Loose-tagged one plays its clip and reports a death.
 */
using UnityEngine;

public class Trigger : MonoBehaviour {

	public AudioClip winSound;
	public AudioClip dieSound;

	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag != "Player") return;

		// Win or Loose?
		if (transform.gameObject.tag == "Win") {
			AudioSource.PlayClipAtPoint(winSound, transform.position);
			GameObject.Find("MotherBrain").GetComponent<GameController>().nextLevel();
			Destroy (gameObject);
		} 
		if (transform.gameObject.tag == "Loose") {
			AudioSource.PlayClipAtPoint(dieSound, transform.position);
			GameObject.Find("MotherBrain").GetComponent<GameController>().died();
		}
	}
	
	void Update () {
	
	}
}
