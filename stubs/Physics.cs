// Stand-in for the Unity engine's physics (UnityEngine): raycasts against the axis-aligned boxes of
// active BoxColliders, a Rigidbody pushed by explosions, and a CharacterController that stands on boxes.
using System;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>Entry distance of the ray into the box, or -1; a ray that starts inside misses, as in the engine.</summary>
		internal float Intersect(Vector3 origin, Vector3 direction)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 middle = transform.position + Vector3.Scale(scale, center);
			Vector3 half = Vector3.Scale(new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)), size) / 2;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { origin.x - middle.x, origin.y - middle.y, origin.z - middle.z };
			float[] d = { direction.x, direction.y, direction.z };
			float[] h = { half.x, half.y, half.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (Math.Abs(o[i]) > h[i]) return -1;
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, float.PositiveInfinity); }

		/// <summary>The nearest active box the ray enters within distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			float best = distance;
			foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)))
			{
				float t = box.Intersect(origin, direction);
				if (t < 0 || t > best) continue;
				best = t;
				hitInfo = new RaycastHit { collider = box, point = origin + direction * t, distance = t };
			}
			return hitInfo.collider != null;
		}

		/// <summary>Where a body at position ends after motion, stopped on the top of a box below it.</summary>
		internal static Vector3 Land(Vector3 position, Vector3 motion, out bool grounded)
		{
			Vector3 target = position + motion;
			RaycastHit hit = new RaycastHit();
			grounded = motion.y <= 0 && Raycast(position + Vector3.up * 0.1f, Vector3.down, out hit, 0.1f - motion.y + 1e-4f) && target.y <= hit.point.y;
			if (grounded) target.y = hit.point.y;
			return target;
		}
	}

	/// <summary>Takes explosion pushes as velocity; each fixed step it falls, moves, lands on boxes and slows down.</summary>
	public class Rigidbody : Component
	{
		public float mass = 1;
		public float drag = 2;
		public Vector3 velocity;

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 away = transform.position - explosionPosition;
			float falloff = explosionRadius > 0 ? Mathf.Clamp01(1 - away.magnitude / explosionRadius) : 1;
			Vector3 direction = (away.normalized + Vector3.up * upwardsModifier).normalized;
			velocity += direction * (explosionForce * falloff / mass);
		}

		void FixedUpdate()
		{
			bool grounded;
			velocity.y -= 9.81f * Time.deltaTime;
			transform.position = Physics.Land(transform.position, velocity * Time.deltaTime, out grounded);
			if (grounded) velocity.y = 0;
			velocity = velocity * Math.Max(0, 1 - drag * Time.deltaTime);
		}
	}

	/// <summary>Moves its object and stops a fall on the top of a box below it.</summary>
	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }

		public bool Move(Vector3 motion)
		{
			bool grounded;
			transform.position = Physics.Land(transform.position, motion, out grounded);
			isGrounded = grounded;
			return grounded;
		}

		public bool SimpleMove(Vector3 speed)
		{
			return Move(new Vector3(speed.x, 0, speed.z) * Time.deltaTime);
		}
	}
}
