using System;
using UnityEngine;

namespace Planets
{
	/// <summary>
	/// Turns a body every frame: its model +Y (polar axis) toward the pole RA/Dec of its
	/// AxialOrientation, its model +Z (longitude 0 of SurfaceDetail normals) starting at the node
	/// of its equator on the Earth's equator (RA + 90°), spun eastward by its sidereal period plus
	/// the orientation's rotationOffset (radians). World space is the stars' frame: equatorial
	/// (x, y, z) as (−x, z, −y), which the ecliptic-rotated Planets transform also gives the bodies.
	/// </summary>
	public class AxialOrientor : MonoBehaviour
	{
		public AxialOrientation axialOrientation;
		public double siderealRotationPeriod;
		/// <summary>
		/// Days since J2000.
		/// </summary>
		public double JulianDate;

		// Unspun, Earth's Greenwich (model +X, its surface details' offset of 90°) stands at RA 0; starting
		// the spin from the Greenwich sidereal angle at J2000 keeps Earth's day side under the Sun. The data
		// hold no other body's prime meridian, so they start from the same angle.
		private const float kfSpinAtJ2000 = 280.46061837f;

		private void LateUpdate()
		{
			float ra = axialOrientation.tiltRA * Mathf.Deg2Rad;
			Vector3 pole = Vector3Extensions.SphericalToEuler(axialOrientation.tiltRA + 180f, 90f - axialOrientation.tiltDec);
			Vector3 node = new Vector3(Mathf.Sin(ra), 0f, -Mathf.Cos(ra));
			double turns = JulianDate / siderealRotationPeriod;
			float spin = (float)(360.0 * (turns - Math.Floor(turns))) + kfSpinAtJ2000 + axialOrientation.rotationOffset * Mathf.Rad2Deg;
			// East is a negative turn about +Y in this left-handed frame.
			transform.rotation = Quaternion.LookRotation(node, pole) * Quaternion.AngleAxis(-spin, Vector3.up);
		}
	}
}
