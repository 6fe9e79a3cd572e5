namespace Planets
{
	public static class HorizonsOrbitSolver
	{
		/// <summary>
		/// Kepler orbit from a Horizons row (ecliptic of J2000, AU, days) around the parent's current
		/// heliocentric position, the mean anomaly advanced from the row's epoch. The node is turned
		/// by the general precession since J2000 so the result is in the ecliptic of date like the
		/// other solvers. With relativeToParent only the offset from the parent is returned.
		/// </summary>
		public static Vector3Double CalculatePosition(PlanetsHorizonsData.ProcessedHorizonsElements el, Planet parent, bool relativeToParent, double jd)
		{
			const double kdPrecessionRadiansPerDay = 3.82394e-5 * System.Math.PI / 180.0;
			Vector3Double offset = OriginalOrbitSolver.EclipticPosition(el.semiMajorAxis, el.eccentricity, el.inclinationRadians,
				el.longitudeOfAscendingNodeRadians + kdPrecessionRadiansPerDay * (jd - TimeManager.J2000), el.argumentOfPeriapsisRadians,
				el.meanAnomalyRadians + el.longitudeRateRadians * (jd - el.epochJDT));
			return relativeToParent ? offset : parent.positionHeliocentric + offset;
		}
	}
}
