using UnityEngine;

public class Music : MonoBehaviour {

	void Start () {
		// Keeps the music object alive across scene loads so playback is not restarted.
		DontDestroyOnLoad (gameObject);
	}
	
	void Update () {
	
	}
}
