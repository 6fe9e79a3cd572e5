// Stand-in for the Unity engine: Transform, the position, rotation and scale of an object relative to its parent, and the hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		Transform mParent;
		Quaternion mLocalRotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		// Kept normalised, as in Unity.
		public Quaternion localRotation
		{
			get => mLocalRotation;
			set
			{
				float n = Mathf.Sqrt(Quaternion.Dot(value, value));
				mLocalRotation = n > 0f ? new Quaternion(value.x / n, value.y / n, value.z / n, value.w / n) : value;
			}
		}

		// Setting keeps the world position, rotation and scale.
		public Transform parent
		{
			get => mParent;
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Link(value);
				position = p;
				rotation = r;
				localScale = value == null ? s : Div(s, value.lossyScale);
			}
		}

		internal void Link(Transform p)
		{
			mParent?.children.Remove(this);
			mParent = p;
			p?.children.Add(this);
		}

		public Vector3 position
		{
			get => mParent == null ? localPosition : mParent.TransformPoint(localPosition);
			set => localPosition = mParent == null ? value : mParent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => mParent == null ? localRotation : mParent.rotation * localRotation;
			set => localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value;
		}
		internal Vector3 lossyScale => mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;

		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);

		public Vector3 TransformPoint(Vector3 p)
		{
			p = localPosition + localRotation * Vector3.Scale(localScale, p);
			return mParent == null ? p : mParent.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (mParent != null)
				p = mParent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
		}
		public Vector3 TransformVector(Vector3 v)
		{
			v = localRotation * Vector3.Scale(localScale, v);
			return mParent == null ? v : mParent.TransformVector(v);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => Rotate(Quaternion.Euler(eulers), relativeTo);
		public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(Quaternion.Euler(xAngle, yAngle, zAngle), Space.Self);
		public void Rotate(Vector3 axis, float angle, Space relativeTo) => Rotate(Quaternion.AngleAxis(angle, axis), relativeTo);

		void Rotate(Quaternion q, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				localRotation = localRotation * q;
			else
				rotation = q * rotation;
		}

		public void Translate(float x, float y, float z) => position += TransformDirection(new Vector3(x, y, z));

		// Turns the forward axis toward the point, the up axis toward worldUp; nothing happens when the point is here.
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero)
				rotation = Quaternion.LookRotation(d, worldUp);
		}
	}
}
