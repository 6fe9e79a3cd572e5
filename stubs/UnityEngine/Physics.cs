// Stand-in for the Unity engine: Physics.Raycast against sphere colliders, and the collider and rigidbody components (no simulation).
namespace UnityEngine
{
	public static class Physics
	{
		// Nearest hit on an enabled SphereCollider of an active object; rays starting inside a collider miss it, as in Unity.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default;
			// FindObjectsOfType gives the colliders of active objects only.
			foreach (SphereCollider s in Object.FindObjectsOfType<SphereCollider>())
			{
				if (!s.enabled)
					continue;
				Vector3 scale = s.transform.lossyScale, oc = ray.origin - s.transform.TransformPoint(s.center);
				float r = s.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
				float b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - r * r, disc = b * b - c;
				if (c <= 0f || b > 0f || disc < 0f)
					continue;
				float d = -b - Mathf.Sqrt(disc);
				if (hitInfo.collider == null || d < hitInfo.distance)
					hitInfo = new RaycastHit { collider = s, point = ray.origin + ray.direction * d, distance = d };
			}
			return hitInfo.collider != null;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		internal float distance { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SphereCollider : Collider
	{
		internal Vector3 center { get; }
		internal float radius { get; } = 0.5f;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
	}
}
