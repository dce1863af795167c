/*
 * Sorts this particle system's renderer at order -2, behind order 0.
 */
using UnityEngine;

public class particleLayer : MonoBehaviour {

	void Start () {
		particleSystem.renderer.sortingOrder = -2;
	}

	void Update () {
	}
}
