// Stand-in for the Unity engine: Plane.
namespace UnityEngine
{
	public struct Plane
	{
		Vector3 mNormal;
		float mDistance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			mNormal = inNormal.normalized;
			mDistance = -Vector3.Dot(mNormal, inPoint);
		}

		public Vector3 normal => mNormal;
		public float distance => mDistance;
	}
}
