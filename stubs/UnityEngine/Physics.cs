// Stand-in for the Unity engine's physics (UnityEngine, 3.x API), plain: forces, gravity and drag
// move bodies each fixed step, joints hold a body to its connected body, and trigger colliders
// report overlaps of their box bounds. No rotation and no collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public float mass = 1, drag;
		public Vector3 velocity;
		Vector3 force;

		public void AddForce(Vector3 f) { force += f; }

		// The position is ignored: there is no rotation.
		public void AddForceAtPosition(Vector3 f, Vector3 position) { force += f; }

		// Away from the centre, fading to nothing at the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			float distance = away.magnitude;
			if (distance >= explosionRadius) return;
			Vector3 direction = distance > 0 ? away / distance : new Vector3(0, 1, 0);
			force += direction * (explosionForce * (1 - distance / explosionRadius));
		}

		internal void Integrate(float dt)
		{
			if (!isKinematic)
			{
				Vector3 acceleration = force / mass + (useGravity ? new Vector3(0, -9.81f, 0) : Vector3.zero);
				velocity = (velocity + acceleration * dt) * Math.Max(0, 1 - drag * dt);
				transform.position += velocity * dt;
			}
			force = Vector3.zero;
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 center, size = new Vector3(1, 1, 1);
		internal Bounds bounds { get { return new Bounds(transform.position + center, size); } }
		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody) return t.rigidbody;
				return null;
			}
		}
	}

	// Holds its body at the offset it had when connectedBody was set. No joint breaks by itself.
	public class Joint : Component
	{
		public Vector3 axis = new Vector3(1, 0, 0);
		public float breakTorque = float.PositiveInfinity;
		Rigidbody connected;
		internal Vector3 offset;

		public Rigidbody connectedBody
		{
			get { return connected; }
			set
			{
				connected = value;
				if (value) offset = transform.position - value.transform.position;
			}
		}

		internal virtual void Hold(Rigidbody body)
		{
			body.transform.position = connected.transform.position + offset;
			body.velocity = connected.velocity;
		}
	}

	public class HingeJoint : Joint { }

	public class FixedJoint : Joint { }

	// Keeps its body within maxDistance of the connected body.
	public class SpringJoint : Joint
	{
		public float maxDistance, minDistance;

		internal override void Hold(Rigidbody body)
		{
			Vector3 away = body.transform.position - connectedBody.transform.position;
			float distance = away.magnitude;
			if (distance <= maxDistance) return;
			Vector3 direction = away / distance;
			body.transform.position = connectedBody.transform.position + direction * maxDistance;
			float outward = Vector3.Dot(body.velocity - connectedBody.velocity, direction);
			if (outward > 0) body.velocity -= direction * outward;
		}
	}

	internal static class Physics
	{
		internal const float Step = 0.02f;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { touching.Clear(); }

		internal static void Simulate()
		{
			List<Collider> colliders = new List<Collider>();
			List<Joint> joints = new List<Joint>();
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (!go.active) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c is Rigidbody body) body.Integrate(Step);
					if (c is Collider col && col.enabled && !col.destroyed) colliders.Add(col);
					if (c is Joint joint && !joint.destroyed) joints.Add(joint);
				}
			}
			// After every body has moved, in the order the joints were made.
			foreach (Joint joint in joints)
			{
				Rigidbody body = joint.gameObject.rigidbody;
				if (joint.connectedBody && body && !body.isKinematic) joint.Hold(body);
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<Rigidbody> owners = colliders.ConvertAll(c => c.attachedRigidbody);
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && owners[i] != owners[j] && a.bounds.Intersects(b.bounds))
						now.Add((a, b));
				}
			foreach ((Collider a, Collider b) in now)
			{
				if (!touching.Contains((a, b))) Tell(a, b, "OnTriggerEnter");
				Tell(a, b, "OnTriggerStay");
			}
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains((a, b)) && a && b) Tell(a, b, "OnTriggerExit");
			touching = now;
		}

		// Both objects hear of the contact, each told of the other's collider.
		static void Tell(Collider a, Collider b, string message)
		{
			Host.SendAll(a.gameObject, message, b);
			Host.SendAll(b.gameObject, message, a);
		}
	}
}
