// Stand-in for the Unity engine: Matrix4x4.
using System;

namespace UnityEngine
{
	public struct Matrix4x4
	{
		// Column-major, as Unity.
		internal float m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33;

		public static Matrix4x4 identity => new Matrix4x4 { m00 = 1f, m11 = 1f, m22 = 1f, m33 = 1f };

		public void SetRow(int i, Vector4 v)
		{
			switch (i)
			{
				case 0:
					m00 = v.x;
					m01 = v.y;
					m02 = v.z;
					m03 = v.w;
					break;
				case 1:
					m10 = v.x;
					m11 = v.y;
					m12 = v.z;
					m13 = v.w;
					break;
				case 2:
					m20 = v.x;
					m21 = v.y;
					m22 = v.z;
					m23 = v.w;
					break;
				case 3:
					m30 = v.x;
					m31 = v.y;
					m32 = v.z;
					m33 = v.w;
					break;
				default:
					throw new IndexOutOfRangeException();
			}
		}
	}
}
