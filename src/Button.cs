/*
 * Hides the linked door on first trigger contact by any collider, sinks slightly, plays a sound
 * and stays activated.
 */
using UnityEngine;

public class Button : MonoBehaviour {

	public Door door;
	public bool activated;
	public AudioClip activateSound;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D col){
		if (!activated) {
			door.deactivate();
			transform.Translate(new Vector2(0, -0.1f));
			activated = true;
			audio.PlayOneShot(activateSound);
		}
	}
}
