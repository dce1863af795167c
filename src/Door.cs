/*
 * Opening hides the sprite and disables the box collider so the player passes.
 */
using UnityEngine;

public class Door : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void deactivate(){
		GetComponent<SpriteRenderer>().enabled = false;
		GetComponent<BoxCollider2D>().enabled = false;
	}

}
