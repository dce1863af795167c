/*
 * Sets the body spinning at 60 degrees per second on start.
 */
using UnityEngine;

public class Pill : MonoBehaviour {

	void Start () {
		rigidbody2D.angularVelocity = 60;
	}
	
	void Update () {
	
	}
}
