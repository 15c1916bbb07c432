// Stand-in for the Unity engine (host program): Rigidbody integrated in the host's physics step
// (forces, torque, drag; no gravity, no collision detection), Collider with its per-collider
// PhysicMaterial, and Collision/ContactPoint as plain data that the host delivers.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		Vector3 force;
		Vector3 torque;

		public bool isKinematic { get; set; }

		public float mass { get; set; } = 1f;

		public float drag { get; set; }

		public float angularDrag { get; set; } = 0.05f;

		public Vector3 velocity { get; set; }

		public Vector3 angularVelocity { get; set; }

		public void AddForce(Vector3 force)
		{
			if (!isKinematic)
			{
				this.force = this.force + force;
			}
		}

		public void AddRelativeTorque(Vector3 torque)
		{
			if (!isKinematic)
			{
				this.torque = this.torque + transform.rotation * torque;
			}
		}

		internal void Step(float dt)
		{
			if (!isKinematic)
			{
				velocity = velocity + force / mass * dt;
				// Angular acceleration here is torque divided by mass, unlike Unity, which divides
				// torque by the body's inertia tensor.
				angularVelocity = angularVelocity + torque / mass * dt;
				velocity = velocity * Math.Max(0f, 1f - drag * dt);
				angularVelocity = angularVelocity * Math.Max(0f, 1f - angularDrag * dt);
				transform.position = transform.position + velocity * dt;
				float speed = angularVelocity.magnitude;
				if (speed > 0f)
				{
					transform.rotation = Quaternion.AngleAxis(angularVelocity / speed, speed * dt) * transform.rotation;
				}
			}
			force = Vector3.zero;
			torque = Vector3.zero;
		}
	}

	public class Collider : Component
	{
		PhysicMaterial instance;

		public PhysicMaterial material
		{
			get
			{
				if (ReferenceEquals(instance, null))
				{
					instance = new PhysicMaterial();
				}
				return instance;
			}
			set { instance = value; }
		}

		internal override void Cloned()
		{
			if (!ReferenceEquals(instance, null))
			{
				instance = (PhysicMaterial)instance.Copy();
			}
		}
	}

	public class PhysicMaterial : Object
	{
		public float bounciness { get; set; }

		public float dynamicFriction { get; set; }

		public float staticFriction { get; set; }
	}

	public class Collision
	{
		public Collision(GameObject gameObject, ContactPoint[] contacts)
		{
			this.gameObject = gameObject;
			this.contacts = contacts;
		}

		public GameObject gameObject { get; private set; }

		public ContactPoint[] contacts { get; private set; }
	}

	public struct ContactPoint
	{
		public ContactPoint(Vector3 normal, Collider otherCollider)
		{
			this.normal = normal;
			this.otherCollider = otherCollider;
		}

		public Vector3 normal { get; private set; }

		public Collider otherCollider { get; private set; }
	}
}
