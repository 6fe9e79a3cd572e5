using System;

namespace Planets
{
	/// <summary>
	/// Positions from the published low-precision orbital elements (see OriginalOrbitalElementsData),
	/// d = JD − 2451543.5. Heliocentric ecliptic coordinates of date (X to the equinox, Y 90° east
	/// along the ecliptic, Z to the north ecliptic pole, AU) are stored as (−X, Z, −Y), the swap
	/// Star.cs gives equatorial star positions.
	/// </summary>
	public static class OriginalOrbitSolver
	{
		private const double kDeg = Math.PI / 180.0;

		private static OrbitalElements sJupiter, sSaturn, sUranus;

		/// <summary>
		/// Keeps the elements whose mean anomalies drive the perturbations; the elements must be
		/// assigned first.
		/// </summary>
		public static void Initialise()
		{
			sJupiter = Planets.GetPlanet(Names.Jupiter).orbitalElements;
			sSaturn = Planets.GetPlanet(Names.Saturn).orbitalElements;
			sUranus = Planets.GetPlanet(Names.Uranus).orbitalElements;
		}

		/// <summary>
		/// Earth's elements are the Sun's apparent orbit, so they give the Sun's geocentric position.
		/// </summary>
		public static EarthOrbitVariables GetEarthPosition(OrbitalElements earthElements, double d)
		{
			EarthOrbitVariables v;
			v.ecl = 23.4393 - 3.563e-7 * d;
			v.sun = position(earthElements, d, 0, 0);
			return v;
		}

		public static Vector3Double TranslateByEarthPosition(Vector3Double heliocentric, EarthOrbitVariables v)
		{
			return heliocentric + v.sun;
		}

		public static Vector3Double RotateToEquatorialCoordinates(Vector3Double ecliptic, EarthOrbitVariables v)
		{
			return rotateAboutEquinox(ecliptic, v.ecl);
		}

		public static Vector3Double RotateFromEquatorialCoordinates(Vector3Double equatorial, EarthOrbitVariables v)
		{
			return rotateAboutEquinox(equatorial, -v.ecl);
		}

		/// <summary>
		/// The same turn as Quaternion.Euler(degrees, 0, 0) gives the stored frame.
		/// </summary>
		private static Vector3Double rotateAboutEquinox(Vector3Double p, double degrees)
		{
			double c = Math.Cos(degrees * kDeg), s = Math.Sin(degrees * kDeg);
			return new Vector3Double(p.x, p.y * c - p.z * s, p.y * s + p.z * c);
		}

		/// <summary>
		/// Heliocentric ecliptic position in AU: zero for the Sun (zero elements), minus the Sun's
		/// geocentric position for Earth, and the perturbed longitudes (and Saturn's latitude) for
		/// Jupiter, Saturn and Uranus.
		/// </summary>
		public static Vector3Double CalculateEclipticRectangularCoordinates(Planet planet, double d, EarthOrbitVariables v)
		{
			if (planet.ename == Names.Earth)
			{
				return -v.sun;
			}
			double mj = sJupiter.M + sJupiter.dM * d, ms = sSaturn.M + sSaturn.dM * d, mu = sUranus.M + sUranus.dM * d;
			double dLon = 0, dLat = 0;
			switch (planet.ename)
			{
				case Names.Jupiter:
					dLon = -0.332 * sin(2 * mj - 5 * ms - 67.6) - 0.056 * sin(2 * mj - 2 * ms + 21) + 0.042 * sin(3 * mj - 5 * ms + 21)
						- 0.036 * sin(mj - 2 * ms) + 0.022 * cos(mj - ms) + 0.023 * sin(2 * mj - 3 * ms + 52) - 0.016 * sin(mj - 5 * ms - 69);
					break;
				case Names.Saturn:
					dLon = 0.812 * sin(2 * mj - 5 * ms - 67.6) - 0.229 * cos(2 * mj - 4 * ms - 2) + 0.119 * sin(mj - 2 * ms - 3)
						+ 0.046 * sin(2 * mj - 6 * ms - 69) + 0.014 * sin(mj - 3 * ms + 32);
					dLat = -0.020 * cos(2 * mj - 4 * ms - 2) + 0.018 * sin(2 * mj - 6 * ms - 49);
					break;
				case Names.Uranus:
					dLon = 0.040 * sin(ms - 2 * mu + 6) + 0.035 * sin(ms - 3 * mu + 33) - 0.015 * sin(mj - mu + 20);
					break;
			}
			return position(planet.orbitalElements, d, dLon, dLat);
		}

		public static double CalculateAphelion(Planet planet, double d, EarthOrbitVariables v)
		{
			OrbitalElements el = planet.orbitalElements;
			return (el.a + el.da * d) * (1.0 + el.e + el.de * d);
		}

		private static double sin(double degrees) => Math.Sin(degrees * kDeg);
		private static double cos(double degrees) => Math.Cos(degrees * kDeg);

		private static Vector3Double position(OrbitalElements el, double d, double dLonDegrees, double dLatDegrees)
		{
			return EclipticPosition(el.a + el.da * d, el.e + el.de * d, (el.i + el.di * d) * kDeg, (el.N + el.dN * d) * kDeg,
				(el.w + el.dw * d) * kDeg, (el.M + el.dM * d) * kDeg, dLonDegrees * kDeg, dLatDegrees * kDeg);
		}

		/// <summary>
		/// Position on a Kepler ellipse (angles in radians), in the stored ecliptic frame, the
		/// longitude and latitude shifted by dLon and dLat. Kepler's equation is solved by Newton's
		/// iteration.
		/// </summary>
		internal static Vector3Double EclipticPosition(double a, double e, double inclination, double node, double periapsis, double meanAnomaly, double dLon = 0, double dLat = 0)
		{
			double m = Math.IEEERemainder(meanAnomaly, 2.0 * Math.PI);
			double E = m + e * Math.Sin(m);
			for (int k = 0; k < 50; k++)
			{
				double dE = (E - e * Math.Sin(E) - m) / (1.0 - e * Math.Cos(E));
				E -= dE;
				if (Math.Abs(dE) < 1e-13)
				{
					break;
				}
			}
			double xv = a * (Math.Cos(E) - e), yv = a * Math.Sqrt(1.0 - e * e) * Math.Sin(E);
			double r = Math.Sqrt(xv * xv + yv * yv), u = Math.Atan2(yv, xv) + periapsis;
			double x = r * (Math.Cos(node) * Math.Cos(u) - Math.Sin(node) * Math.Sin(u) * Math.Cos(inclination));
			double y = r * (Math.Sin(node) * Math.Cos(u) + Math.Cos(node) * Math.Sin(u) * Math.Cos(inclination));
			double z = r * Math.Sin(u) * Math.Sin(inclination);
			return FromSpherical(Math.Atan2(y, x) + dLon, Math.Atan2(z, Math.Sqrt(x * x + y * y)) + dLat, r);
		}

		/// <summary>
		/// Ecliptic longitude and latitude (radians) and distance to the stored (−X, Z, −Y).
		/// </summary>
		internal static Vector3Double FromSpherical(double lon, double lat, double r)
		{
			return new Vector3Double(-r * Math.Cos(lat) * Math.Cos(lon), r * Math.Sin(lat), -r * Math.Cos(lat) * Math.Sin(lon));
		}
	}
}
