/*
 * Draws this mesh on the UI sorting layer, set once.
 */
using UnityEngine;

public class Layer : MonoBehaviour {

	void Start () {
		GetComponent<MeshRenderer>().sortingLayerName = "UI";
	}
	
	void Update () {
	}
}
