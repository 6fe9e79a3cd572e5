// Stand-in for the Unity engine: Camera, a perspective camera looking along +z of its transform (projection only, nothing is drawn).
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		// Width over height of the screen.
		public float aspect => (float)Screen.width / Screen.height;
		// The first enabled camera of an active object tagged MainCamera.
		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

		// Half height of the view at distance 1.
		internal float tanHalfFov => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		// Camera space: x right, y up, z forward; the camera's scale is ignored, as in Unity.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float t = tanHalfFov * c.z;
			return new Vector3(0.5f + 0.5f * c.x / (t * aspect), 0.5f + 0.5f * c.y / t, c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float t = tanHalfFov * position.z;
			return transform.position + transform.rotation * new Vector3((2f * position.x - 1f) * t * aspect, (2f * position.y - 1f) * t, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		// From the near plane through the screen point, away from the camera.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			Vector3 origin = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(origin, origin - transform.position);
		}
	}
}
