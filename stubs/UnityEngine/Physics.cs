// Stand-in for the Unity engine's physics (UnityEngine): plain gravity and impulses on
// Rigidbody, axis-aligned BoxColliders, OnTriggerEnter and OnCollisionEnter when two colliders
// start to overlap, and falling bodies resting on solid colliders without a Rigidbody.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode
	{
		Impulse = 1
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		/// <summary>
		/// Mass 1: an impulse adds to the velocity.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			// The mode is ignored, so every mode acts as an impulse; in Unity the Force and
			// Acceleration modes also scale by the step time.
			velocity += force;
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			// Angular velocity is only stored; nothing here turns the body, unlike Unity.
			angularVelocity += torque;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 Min { get { return transform.position + Vector3.Scale(center, transform.lossyScale) - Extents; } }
		internal Vector3 Max { get { return transform.position + Vector3.Scale(center, transform.lossyScale) + Extents; } }
		Vector3 Extents { get { return Vector3.Scale(size, transform.lossyScale) * 0.5f; } }

		internal bool Overlaps(BoxCollider other)
		{
			const float touch = 0.001f;
			Vector3 a = Min, b = Max, c = other.Min, d = other.Max;
			return a.x <= d.x + touch && c.x <= b.x + touch && a.y <= d.y + touch && c.y <= b.y + touch
				&& a.z <= d.z + touch && c.z <= b.z + touch;
		}
	}

	public class Collision
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> _contacts = new HashSet<(Collider, Collider)>();

		internal static void Step(List<Component> live)
		{
			float dt = Time.deltaTime;
			var colliders = live.OfType<BoxCollider>().Where(o => o.enabled).ToList();
			foreach (var body in live.OfType<Rigidbody>())
			{
				var box = body.GetComponent<BoxCollider>();
				if (body.isKinematic || dt <= 0)
					continue;
				float bottom = box.Min.y;
				body.velocity += gravity * dt;
				body.transform.position += body.velocity * dt;
				if (!box.enabled || body.velocity.y > 0)
					continue;
				foreach (var floor in colliders.Where(o => !o.isTrigger && o.GetComponent<Rigidbody>() == null))
				{
					float top = floor.Max.y;
					if (bottom >= top - 0.001f && box.Min.y < top && box.Overlaps(floor))
					{
						body.transform.position += new Vector3(0, top - box.Min.y, 0);
						body.velocity = Vector3.zero;
					}
				}
			}
			var contacts = new HashSet<(Collider, Collider)>();
			foreach (var box in colliders.Where(o => o.GetComponent<Rigidbody>() != null))
			{
				foreach (var other in colliders.Where(o => o.gameObject != box.gameObject && box.Overlaps(o)))
				{
					var pair = box.order < other.order ? (box, other) : (other, box);
					// Only the start of a contact is reported: no Stay or Exit messages are sent,
					// unlike Unity.
					if (!contacts.Add(pair) || _contacts.Contains(pair) || !box.enabled || !other.enabled)
						continue;
					bool trigger = box.isTrigger || other.isTrigger;
					Host.SendToObject(box.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : (object)new Collision { collider = other });
					Host.SendToObject(other.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? box : (object)new Collision { collider = box });
				}
			}
			_contacts = contacts;
		}
	}
}
