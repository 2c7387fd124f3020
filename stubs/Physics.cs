// Stand-in for Unity's physics: plain bodies with no solver and no gravity, axis-aligned box
// colliders, tyre grip for bodies on wheels, collision and trigger messages, and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyConstraints { FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public RigidbodyConstraints constraints;
		internal Vector3 force, moved;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public void AddForce(Vector3 f) { force += f; }
	}

	// An axis-aligned box of the given size around its object's position.
	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
		public bool isTrigger;
	}

	// Only its radius and suspension are read; it does not collide.
	public class WheelCollider : Component
	{
		public float radius, suspensionDistance;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		// Moves each body by its velocity, none of it along a frozen position axis, then sends the
		// enter messages of each pair of boxes that meet in this step (moving boxes swept from their
		// old places) and did not the step before.
		internal static void Step()
		{
			List<GameObject> live = Engine.Live().ToList();
			foreach (Rigidbody b in live.Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null))
			{
				b.velocity += b.force * (Engine.Step / b.mass);
				b.force = Vector3.zero;
				if (b.GetComponentsInChildren<WheelCollider>().Length > 0) b.velocity = b.transform.forward * b.velocity.magnitude;
				if ((b.constraints & RigidbodyConstraints.FreezePositionX) != 0) b.velocity.x = 0;
				if ((b.constraints & RigidbodyConstraints.FreezePositionY) != 0) b.velocity.y = 0;
				if ((b.constraints & RigidbodyConstraints.FreezePositionZ) != 0) b.velocity.z = 0;
				b.moved = b.velocity * Engine.Step;
				b.position += b.moved;
			}
			List<Collider> boxes = live.SelectMany(g => g.components.OfType<Collider>()).ToList();
			Rigidbody[] bodies = boxes.Select(Body).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					Collider a = boxes[i], c = boxes[j];
					Rigidbody ra = bodies[i], rc = bodies[j];
					if (ra == rc) continue;
					Vector3 ma = ra ? ra.moved : Vector3.zero, mc = rc ? rc.moved : Vector3.zero;
					Vector3 half = (a.size + c.size) / 2, c0 = c.transform.position - mc;
					if (!Slab(a.transform.position - ma, ma - mc, c0 - half, c0 + half, 1, out _)) continue;
					now.Add((a, c));
					if (contacts.Contains((a, c))) continue;
					bool trigger = a.isTrigger || c.isTrigger;
					Tell(a.gameObject, trigger, c);
					Tell(c.gameObject, trigger, a);
				}
			contacts = now;
		}

		static Rigidbody Body(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
			return null;
		}

		static void Tell(GameObject g, bool trigger, Collider other)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				Engine.Send(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : (object)new Collision { gameObject = other.gameObject });
		}

		// Whether o + d * t lies in the box for some t in [0, far]; near is the first such t.
		static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, float far, out float near)
		{
			near = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			return true;
		}

		// The nearest box hit within maxDistance, skipping boxes that hold the origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.Live().SelectMany(g => g.components.OfType<Collider>()))
			{
				Vector3 p = c.transform.position, h = c.size / 2;
				if (Slab(origin, Vector3.zero, p - h, p + h, 0, out _)) continue;
				if (Slab(origin, d, p - h, p + h, maxDistance, out float t))
				{
					maxDistance = t;
					hitInfo = new RaycastHit { collider = c, point = origin + d * t };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
