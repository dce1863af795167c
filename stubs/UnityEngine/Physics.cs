// A plain stand-in for the Unity engine, not Unity: simple 2D physics of unturned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public float angularVelocity;
	}

	public class Collider2D : Component {
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		/// <summary>
		/// The box ignores the object's rotation and scale, unlike Unity, where the collider turns
		/// and scales with it.
		/// </summary>
		internal Vector2 Corner(float side) => new Vector2(transform.position.x + side * size.x / 2, transform.position.y + side * size.y / 2);

		// Whether the box reaches more than margin into the area between the corners a and b.
		internal bool Overlaps(Vector2 a, Vector2 b, float margin) {
			Vector2 centre = transform.position;
			return Math.Abs(centre.x - (a.x + b.x) / 2) < (size.x + Math.Abs(a.x - b.x)) / 2 - margin
				&& Math.Abs(centre.y - (a.y + b.y) / 2) < (size.y + Math.Abs(a.y - b.y)) / 2 - margin;
		}
	}

	public static class Physics2D {
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static IEnumerable<BoxCollider2D> Colliders() => GameObject.Live().OfType<BoxCollider2D>().Where(box => box.enabled);

		/// <summary>
		/// Trigger boxes never count here; in Unity they do unless queries that hit triggers are
		/// turned off.
		/// </summary>
		public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB) => Colliders().FirstOrDefault(box => !box.isTrigger && box.Overlaps(pointA, pointB, 0));

		// Solid boxes that the body's own box has moved into.
		static IEnumerable<BoxCollider2D> Blocking(BoxCollider2D own) =>
			own == null || own.isTrigger ? new BoxCollider2D[0] : Colliders().Where(box => !box.isTrigger && box.gameObject != own.gameObject && box.Overlaps(own.Corner(-1), own.Corner(1), 0.001f));

		/// <summary>
		/// Bodies move each frame by deltaTime rather than on Unity's fixed physics step.
		/// </summary>
		internal static void Step() {
			float dt = Time.deltaTime;
			foreach (Rigidbody2D body in GameObject.Live().OfType<Rigidbody2D>()) {
				Transform t = body.transform;
				BoxCollider2D own = body.GetComponent<BoxCollider2D>();
				body.velocity.y -= 9.81f * body.gravityScale * dt;
				t.Rotate(new Vector3(0, 0, body.angularVelocity * dt));
				t.position += new Vector3(body.velocity.x * dt, 0, 0);
				foreach (BoxCollider2D wall in Blocking(own)) {
					Vector3 p = t.position;
					p.x = body.velocity.x > 0 ? wall.Corner(-1).x - own.size.x / 2 : wall.Corner(1).x + own.size.x / 2;
					t.position = p;
					body.velocity.x = 0;
				}
				t.position += new Vector3(0, body.velocity.y * dt, 0);
				foreach (BoxCollider2D wall in Blocking(own)) {
					Vector3 p = t.position;
					p.y = body.velocity.y > 0 ? wall.Corner(-1).y - own.size.y / 2 : wall.Corner(1).y + own.size.y / 2;
					t.position = p;
					body.velocity.y = 0;
				}
			}

			// A trigger touches a box when they overlap and one of the two has a body.
			BoxCollider2D[] boxes = Colliders().ToArray();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			foreach (BoxCollider2D trigger in boxes.Where(box => box.isTrigger)) {
				foreach (BoxCollider2D other in boxes) {
					if (other.gameObject != trigger.gameObject && (trigger.rigidbody2D || other.rigidbody2D) && trigger.Overlaps(other.Corner(-1), other.Corner(1), 0)) now.Add((trigger, other));
				}
			}
			foreach ((Collider2D trigger, Collider2D other) in now.Except(touching)) {
				trigger.gameObject.SendMessage("OnTriggerEnter2D", other);
				other.gameObject.SendMessage("OnTriggerEnter2D", trigger);
			}
			foreach ((Collider2D trigger, Collider2D other) in touching.Except(now)) {
				trigger.gameObject.SendMessage("OnTriggerExit2D", other);
				other.gameObject.SendMessage("OnTriggerExit2D", trigger);
			}
			touching = now;
		}
	}
}
