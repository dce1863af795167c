// A plain stand-in for the Unity engine, not Unity: objects, components, their messages and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal virtual GameObject owner => null;

		// A destroyed object compares equal to null and converts to false, as in Unity.
		static bool Dead(Object o) => (object)o == null || o.owner.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Dead(a) && Dead(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object other) => other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Takes effect at once, unlike Unity, which destroys at the end of the frame.
		/// </summary>
		public static void Destroy(GameObject go) {
			if (!go) return;
			go.destroyed = true;
			GameObject.all.Remove(go);
			foreach (Transform child in go.transform) Destroy(child.gameObject);
		}

		public static void DontDestroyOnLoad(Object o) => o.owner.kept = true;

		public static T FindObjectOfType<T>() where T : Component => GameObject.Live().OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool destroyed, kept;
		public string name, tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal override GameObject owner => this;

		public GameObject(string name) {
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			component.Send("Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => all.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

		// The components of the live active objects, taken before any of them runs.
		internal static Component[] Live() => all.Where(go => go.activeInHierarchy).SelectMany(go => go.components).ToArray();

		internal void SendMessage(string message, params object[] args) {
			foreach (Component component in components.ToArray()) component.Send(message, args);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public bool enabled = true;
		internal bool started;
		internal override GameObject owner => gameObject;

		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public string tag => gameObject.tag;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public AudioSource audio => GetComponent<AudioSource>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public Camera camera => GetComponent<Camera>();
		public Renderer renderer => GetComponent<Renderer>();

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		// Calls the script's own method of that name, as the engine does, while the object lives and is active.
		internal void Send(string message, params object[] args) {
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// The component's enabled flag is not checked, unlike Unity, which sends no Update to
			// a disabled script.
			if (method != null && this && gameObject.activeInHierarchy) method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		public Transform parent {
			get => parentTransform;
			// Keeps localPosition, so the world position moves, and a null parent throws; Unity's
			// setter keeps the world position and accepts null.
			set { parentTransform = value; value.children.Add(this); }
		}

		public Vector3 position {
			// Parent rotation and scale are ignored here, unlike Unity.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		/// <summary>
		/// Moves in world axes, unlike Unity's default, which follows the object's own rotation.
		/// </summary>
		public void Translate(Vector3 translation) => position += translation;
		public void Rotate(Vector3 eulerAngles) => rotation = Quaternion.Euler(rotation.eulerAngles + eulerAngles);
		public Transform FindChild(string name) => children.FirstOrDefault(child => child.name == name);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HeaderAttribute : System.Attribute {
		public HeaderAttribute(string header) { }
	}
}
