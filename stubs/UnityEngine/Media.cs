// A plain stand-in for the Unity engine, not Unity: sound is printed, not played; camera, renderers, text
// and GUI keep their values and draw nothing; the Animator plays only the walk cycle's events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class AudioClip {
		public string name;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
			PlayClipAtPoint(clip, transform.position);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1) => PlayClipAtPoint(clip, transform.position);

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound " + clip.name);
	}

	public class Animator : Component {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		float walkTime;
		int step;

		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

		// The walk clip's animation events: walkLeft, then walkRight, a quarter second apart.
		void Update() {
			if (!GetBool("Walking")) return;
			walkTime += Time.deltaTime;
			if (walkTime < 0.25f) return;
			walkTime -= 0.25f;
			gameObject.SendMessage(step++ % 2 == 0 ? "walkLeft" : "walkRight");
		}
	}

	public class Camera : Component {
		public Color backgroundColor;
		public static Camera main => GameObject.Live().OfType<Camera>().FirstOrDefault(camera => camera.tag == "MainCamera");
	}

	public class Renderer : Component {
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer { }

	public class MeshRenderer : Renderer { }

	public class ParticleSystem : Component {
		public int particleCount;
		public void Emit(int count) => particleCount += Math.Max(count, 0);
	}

	public class TextMesh : Component {
		public string text;
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public int fontSize;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI {
		// The labels drawn in this frame.
		public static List<string> drawn = new List<string>();
		public static void Label(Rect position, string text, GUIStyle style) => drawn.Add(text);
	}
}
