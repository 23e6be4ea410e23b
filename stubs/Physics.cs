// Stand-in for the Unity 4 engine's physics: not Unity. Bodies that are not kinematic fall and
// move; colliders are spheres around their transform, and a pair that starts to overlap gets
// OnTriggerEnter (when either is a trigger) or OnCollisionEnter on both objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic, useGravity = true;
		internal Vector3 torque;

		/// <summary>Kept; nothing rotates.</summary>
		public void AddTorque(Vector3 torque) { this.torque = torque; }

		/// <summary>A push away from the position for one physics step, weaker with distance, none past the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) {
			Vector3 away = transform.position - explosionPosition;
			float distance = away.magnitude;
			if (distance >= explosionRadius || distance == 0) return;
			velocity = velocity + away * (explosionForce * (1 - distance / explosionRadius) * Host.FrameTime / distance);
		}
	}

	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	static class PhysicsWorld
	{
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Step(float deltaTime) {
			foreach (Rigidbody body in Host.Live<Rigidbody>().Where(b => !b.isKinematic)) {
				if (body.useGravity) body.velocity.y -= 9.81f * deltaTime;
				body.transform.position = body.transform.position + body.velocity * deltaTime;
			}
			List<Collider> colliders = Host.Live<Collider>();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if ((a.transform.position - b.transform.position).magnitude < a.radius + b.radius)
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (KeyValuePair<Collider, Collider> pair in now.Where(p => !touching.Contains(p)).ToArray()) {
				Collider a = pair.Key, b = pair.Value;
				if (a.isTrigger || b.isTrigger) {
					a.SendMessage("OnTriggerEnter", b);
					b.SendMessage("OnTriggerEnter", a);
				} else {
					a.SendMessage("OnCollisionEnter", new Collision { collider = b });
					b.SendMessage("OnCollisionEnter", new Collision { collider = a });
				}
			}
			touching = now;
		}
	}
}
