namespace Planets
{
	/// <summary>
	/// What OriginalOrbitSolver.GetEarthPosition works out for a date: the obliquity of the ecliptic
	/// (degrees) and the Sun's geocentric ecliptic position (AU, stored as (−X, Z, −Y)).
	/// </summary>
	public struct EarthOrbitVariables
	{
		public double ecl;
		public Vector3Double sun;
	}
}
