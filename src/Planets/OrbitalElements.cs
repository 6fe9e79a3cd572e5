namespace Planets
{
	/// <summary>
	/// The six elements of an orbit, each c + rate·d with d the day number JD − 2451543.5: node N,
	/// inclination i, argument of perihelion w (degrees), semi-major axis a (AU), eccentricity e,
	/// mean anomaly M (degrees).
	/// </summary>
	public struct OrbitalElements
	{
		private const double kdDayZero = 2451543.5;

		public readonly double N, dN, i, di, w, dw, a, da, e, de, M, dM;

		public OrbitalElements(double N, double dN, double i, double di, double w, double dw, double a, double da, double e, double de, double M, double dM)
		{
			this.N = N;
			this.dN = dN;
			this.i = i;
			this.di = di;
			this.w = w;
			this.dw = dw;
			this.a = a;
			this.da = da;
			this.e = e;
			this.de = de;
			this.M = M;
			this.dM = dM;
		}

		public double GetOrbitalEccentricity(double jd)
		{
			return e + de * (jd - kdDayZero);
		}

		public double GetOrbitalPeriodDays(double jd)
		{
			return 360.0 / dM;
		}
	}
}
