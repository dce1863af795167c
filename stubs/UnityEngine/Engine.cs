// A plain stand-in for the Unity engine, not Unity: the frame that the host steps, time, input, scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	// The host's side of the stand-in: it starts the game with its scene builder and steps the frames.
	public static class Engine {
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float until;
			public int frame;
		}

		static List<Routine> routines = new List<Routine>();
		static int frame;
		internal static Action<int> buildScene;
		public static bool quit;

		// Drops whatever a former run left, then has the host build scene 0.
		public static void Start(Action<int> sceneBuilder) {
			foreach (GameObject go in GameObject.all.ToArray()) Object.Destroy(go);
			routines.Clear();
			Physics2D.touching.Clear();
			Input.held.Clear();
			Time.time = 0;
			quit = false;
			buildScene = sceneBuilder;
			Application.LoadLevel(0);
		}

		// One frame with these keys held: Start, physics, Update, coroutines, OnGUI.
		public static void Step(params string[] keys) {
			Input.previous = Input.held;
			Input.held = new HashSet<string>(keys);
			frame++;
			foreach (Component component in GameObject.Live()) {
				if (!component.started) {
					component.started = true;
					component.Send("Start");
				}
			}
			Physics2D.Step();
			foreach (Component component in GameObject.Live()) if (component.started) component.Send("Update");
			foreach (Routine routine in routines.ToArray()) {
				if (!routine.owner) routines.Remove(routine);
				else if (routine.frame < frame && Time.time >= routine.until) Resume(routine);
			}
			GUI.drawn.Clear();
			foreach (Component component in GameObject.Live()) if (component.started) component.Send("OnGUI");
			Time.time += Time.deltaTime;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps) {
			Routine routine = new Routine { owner = owner, steps = steps, frame = frame };
			routines.Add(routine);
			Resume(routine);
		}

		static void Resume(Routine routine) {
			if (!routine.steps.MoveNext()) routines.Remove(routine);
			else routine.until = routine.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime = 1 / 60f;
	}

	public enum KeyCode { Escape }

	// Keys are named as the host types them: left, right, fire1, fire2, fire3, n, escape.
	public static class Input {
		internal static HashSet<string> held = new HashSet<string>(), previous = held;

		public static bool anyKey => held.Count > 0;
		public static float GetAxis(string axis) => (held.Contains("right") ? 1 : 0) - (held.Contains("left") ? 1 : 0);
		public static bool GetKeyDown(string name) => held.Contains(name) && !previous.Contains(name);
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLower());
		public static bool GetButtonDown(string buttonName) => GetKeyDown(buttonName.ToLower());
	}

	public static class Application {
		public static int loadedLevel;

		// Every object not kept by DontDestroyOnLoad goes, then the host builds the scene.
		public static void LoadLevel(int index) {
			foreach (GameObject go in GameObject.all.ToArray()) if (!go.kept && go.transform.parent == null) Object.Destroy(go);
			loadedLevel = index;
			Engine.buildScene(index);
		}

		public static void Quit() => Engine.quit = true;
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static float value => (float)random.NextDouble();
		public static float Range(float min, float max) => min + value * (max - min);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}
}
