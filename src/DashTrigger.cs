/*
 * Flags the player as on an edge while overlapping this trigger, raising its random-dash chance.
 */
using UnityEngine;

public class DashTrigger : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player"){
			col.GetComponent<Controller>().onEdge();
		}
	}

	void OnTriggerExit2D(Collider2D col){
		if (col.tag == "Player"){
			col.GetComponent<Controller>().offEdge();
		}
	}
}
