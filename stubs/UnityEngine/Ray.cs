// Stand-in for the Unity engine: Ray.
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 mOrigin, mDirection;

		public Ray(Vector3 origin, Vector3 direction)
		{
			mOrigin = origin;
			mDirection = direction.normalized;
		}

		public Vector3 origin { get => mOrigin; set => mOrigin = value; }
		public Vector3 direction { get => mDirection; set => mDirection = value.normalized; }
	}
}
