/*
 * When its scene starts, activates one child by name, First, Second or Third, hiding the others.
 * On scene 0 after a completed run Second replaces First and Third is left alone; otherwise levels
 * below 7 show First, below 13 Second, and later ones Third. Since level is raised before the
 * scene loads, the number read is the level being played.
 */
using UnityEngine;

public class TextChanger : MonoBehaviour {

	private GameController gameCtrl;

	void Awake() {
		// Found in Awake so Start can read it, since GameController persists with the count from
		// earlier scenes.
		gameCtrl = FindObjectOfType<GameController>();
	}

	void Start () {
		if (Application.loadedLevel == 0 && gameCtrl.hasCompleted) {
			foreach (Transform child in transform) {
				if (child.name.Contains ("First")) {
					child.gameObject.SetActive (false);
				} else if (child.name.Contains ("Second")) {
					child.gameObject.SetActive (true);
				}
			}
		} else {
			if (gameCtrl.GetLevel() < 7) {
				foreach (Transform child in transform) {
					if (child.name.Contains ("First")) {
						child.gameObject.SetActive (true);
					} else if (child.name.Contains ("Second")) {
						child.gameObject.SetActive (false);
					} else if (child.name.Contains ("Third")) {
						child.gameObject.SetActive (false);
					}
				}
			} else if (gameCtrl.GetLevel() < 13) {
				foreach (Transform child in transform) {
					if (child.name.Contains ("First")) {
						child.gameObject.SetActive (false);
					} else if (child.name.Contains ("Second")) {
						child.gameObject.SetActive (true);
					} else if (child.name.Contains ("Third")) {
						child.gameObject.SetActive (false);
					}
				}
			} else {
				foreach (Transform child in transform) {
					if (child.name.Contains ("First")) {
						child.gameObject.SetActive (false);
					} else if (child.name.Contains ("Second")) {
						child.gameObject.SetActive (false);
					} else if (child.name.Contains ("Third")) {
						child.gameObject.SetActive (true);
					}
				}
			}
		}
	}
}
