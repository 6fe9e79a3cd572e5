// Stand-in for the Unity engine: GeometryUtility, camera frustum planes and the box test against them.
namespace UnityEngine
{
	public static class GeometryUtility
	{
		// Left, right, bottom, top, near, far; normals point into the frustum.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Quaternion r = camera.transform.rotation;
			Vector3 p = camera.transform.position, f = r * Vector3.forward;
			float v = camera.tanHalfFov, h = v * camera.aspect;
			return new Plane[]
			{
				new Plane(r * new Vector3(1f, 0f, h), p), new Plane(r * new Vector3(-1f, 0f, h), p),
				new Plane(r * new Vector3(0f, 1f, v), p), new Plane(r * new Vector3(0f, -1f, v), p),
				new Plane(f, p + f * camera.nearClipPlane), new Plane(-f, p + f * camera.farClipPlane)
			};
		}

		// True when the box is inside or crosses every plane.
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			Vector3 c = bounds.center, e = bounds.extents;
			foreach (Plane plane in planes)
			{
				Vector3 n = plane.normal;
				if (Vector3.Dot(n, c) + plane.distance + Mathf.Abs(n.x) * e.x + Mathf.Abs(n.y) * e.y + Mathf.Abs(n.z) * e.z < 0f)
					return false;
			}
			return true;
		}
	}
}
