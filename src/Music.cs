using UnityEngine;

public class Music : MonoBehaviour {

	private static Music _instance;

	void Start () {
		// Keeps the first music object alive across scene loads so playback is not restarted; the
		// copy that a reloaded scene brings destroys itself.
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (this != _instance) {
			Destroy (gameObject);
		}
	}
	
	void Update () {
	
	}
}
