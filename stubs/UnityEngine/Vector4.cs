// Stand-in for the Unity engine: Vector4.
using System;

namespace UnityEngine
{
	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		public Vector4(float x, float y, float z) : this(x, y, z, 0f) { }

		public void Normalize()
		{
			float m = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
			this = m > 1e-5f ? new Vector4(x / m, y / m, z / m, w / m) : new Vector4();
		}

		public static implicit operator Vector4(Vector3 v) => new Vector4(v.x, v.y, v.z, 0f);
		public static implicit operator Vector3(Vector4 v) => new Vector3(v.x, v.y, v.z);
	}
}
