// Stand-in for the Unity engine (not Unity's code): plain physics. Bodies move by their velocity;
// colliders are world-space boxes; overlaps send trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public float drag;
		public float mass = 1f;
		internal Vector3 force, torque;

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Impulse) { velocity += f / mass; }
			else { force += f; }
		}

		/// <summary>
		/// Torque is stored but Physics.Step never reads it, so bodies never turn, unlike Unity,
		/// which applies angular motion.
		/// </summary>
		public void AddTorque(Vector3 t) { torque += t; }
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		internal virtual Vector3 HalfSize() { return Vector3.zero; }

		internal Rigidbody Body()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Rigidbody rb = t.GetComponent<Rigidbody>();
				if (rb) { return rb; }
			}
			return null;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 HalfSize() { return Vector3.Scale(size, transform.lossyScale) / 2f; }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>
		/// The sphere is treated as an axis-aligned cube of side twice the scaled radius, so
		/// corners collide where Unity's round sphere would not.
		/// </summary>
		internal override Vector3 HalfSize()
		{
			Vector3 s = transform.lossyScale;
			return Vector3.one * radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
	}

	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody rb in Host.components.OfType<Rigidbody>().Where(Live).ToList())
			{
				ConstantForce cf = rb.GetComponent<ConstantForce>();
				Vector3 f = rb.force + (cf && cf.enabled ? cf.force : Vector3.zero);
				rb.velocity += ((rb.useGravity ? gravity : Vector3.zero) + f / rb.mass) * dt;
				rb.velocity *= Mathf.Clamp01(1f - rb.drag * dt);
				rb.force = Vector3.zero;
				rb.transform.position += rb.velocity * dt;
			}
			List<Collider> cols = Host.components.OfType<Collider>().Where(c => c.enabled && Live(c)).ToList();
			contacts.RemoveWhere(p => !cols.Contains(p.Item1) || !cols.Contains(p.Item2));
			for (int i = 0; i < cols.Count; i++)
			{
				for (int j = i + 1; j < cols.Count; j++) { Pair(cols[i], cols[j]); }
			}
		}

		static bool Live(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy; }

		static void Pair(Collider a, Collider b)
		{
			Rigidbody ra = a.Body(), rb = b.Body();
			if ((ra == null && rb == null) || ra == rb) { return; }
			Vector3 d = Center(b) - Center(a), ha = a.HalfSize(), hb = b.HalfSize();
			Vector3 pen = new Vector3(ha.x + hb.x - Math.Abs(d.x), ha.y + hb.y - Math.Abs(d.y), ha.z + hb.z - Math.Abs(d.z));
			bool overlap = pen.x > 0 && pen.y > 0 && pen.z > 0;
			bool touch = pen.x > -1e-3f && pen.y > -1e-3f && pen.z > -1e-3f;
			bool trigger = a.isTrigger || b.isTrigger;
			var key = (a, b);
			if (contacts.Contains(key))
			{
				// Solid contacts that separate are forgotten without any message, unlike Unity,
				// which sends OnCollisionExit, and OnCollisionStay is never sent either.
				if (!touch)
				{
					contacts.Remove(key);
					if (trigger) { Send(a, b, "OnTriggerExit", b); Send(b, a, "OnTriggerExit", a); }
				}
				else if (!trigger && overlap) { PushOut(ra, rb, d, pen); }
				return;
			}
			if (!overlap) { return; }
			contacts.Add(key);
			if (trigger)
			{
				Send(a, b, "OnTriggerEnter", b);
				Send(b, a, "OnTriggerEnter", a);
				return;
			}
			PushOut(ra, rb, d, pen);
			Send(a, b, "OnCollisionEnter", new Collision { gameObject = b.gameObject, collider = b });
			Send(b, a, "OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a });
		}

		static Vector3 Center(Collider c) { return c.transform.position + c.transform.rotation * Vector3.Scale(c.center, c.transform.lossyScale); }

		// The moving body is pushed back out along the shortest axis; its velocity there is zeroed.
		static void PushOut(Rigidbody ra, Rigidbody rb, Vector3 d, Vector3 pen)
		{
			bool moveA = rb == null || (ra != null && ra.velocity.magnitude >= rb.velocity.magnitude);
			Rigidbody body = moveA ? ra : rb;
			float sign = moveA ? -1f : 1f;
			Vector3 p = body.transform.position, v = body.velocity;
			if (pen.x <= pen.y && pen.x <= pen.z) { p.x += sign * Math.Sign(d.x == 0 ? 1 : d.x) * pen.x; v.x = 0; }
			else if (pen.y <= pen.z) { p.y += sign * Math.Sign(d.y == 0 ? 1 : d.y) * pen.y; v.y = 0; }
			else { p.z += sign * Math.Sign(d.z == 0 ? 1 : d.z) * pen.z; v.z = 0; }
			body.transform.position = p;
			body.velocity = v;
		}

		static void Send(Collider self, Collider other, string message, object arg)
		{
			var targets = new List<GameObject> { self.gameObject };
			Rigidbody body = self.Body();
			if (body != null && body.gameObject != self.gameObject) { targets.Add(body.gameObject); }
			foreach (GameObject go in targets)
			{
				foreach (Component c in go.components.OfType<MonoBehaviour>().ToList()) { Host.Call(c, message, arg); }
			}
		}
	}
}
