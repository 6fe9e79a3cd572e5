using System.Collections.Generic;

namespace Planets
{
	public static class OriginalOrbitalElementsData
	{
		/// <summary>
		/// The published low-precision elements for the day number d = JD − 2451543.5 (equinox of
		/// date). Earth takes the Sun's apparent orbit; the Sun has no parent and zero elements.
		/// </summary>
		public static void AssignOrbitalElementsToPlanets(Dictionary<Names, Planet> bodies)
		{
			bodies[Names.Sun].AssignOrbitalElements(Names.Undefined, new OrbitalElements());
			// N, i, w, a, e, M: each its value at d = 0, then its rate per day
			bodies[Names.Mercury].AssignOrbitalElements(Names.Sun, new OrbitalElements( 48.3313,  3.24587e-5,  7.0047,  5.00e-8,   29.1241,  1.01444e-5,  0.387098,  0,         0.205635,  5.59e-10,  168.6562, 4.0923344368));
			bodies[Names.Venus].AssignOrbitalElements(Names.Sun, new OrbitalElements(   76.6799,  2.46590e-5,  3.3946,  2.75e-8,   54.8910,  1.38374e-5,  0.723330,  0,         0.006773, -1.302e-9,   48.0052, 1.6021302244));
			bodies[Names.Earth].AssignOrbitalElements(Names.Sun, new OrbitalElements(    0,        0,           0,       0,        282.9404,  4.70935e-5,  1.000000,  0,         0.016709, -1.151e-9,  356.0470, 0.9856002585));
			bodies[Names.Mars].AssignOrbitalElements(Names.Sun, new OrbitalElements(    49.5574,  2.11081e-5,  1.8497, -1.78e-8,  286.5016,  2.92961e-5,  1.523688,  0,         0.093405,  2.516e-9,   18.6021, 0.5240207766));
			bodies[Names.Jupiter].AssignOrbitalElements(Names.Sun, new OrbitalElements(100.4542,  2.76854e-5,  1.3030, -1.557e-7, 273.8777,  1.64505e-5,  5.20256,   0,         0.048498,  4.469e-9,   19.8950, 0.0830853001));
			bodies[Names.Saturn].AssignOrbitalElements(Names.Sun, new OrbitalElements( 113.6634,  2.38980e-5,  2.4886, -1.081e-7, 339.3939,  2.97661e-5,  9.55475,   0,         0.055546, -9.499e-9,  316.9670, 0.0334442282));
			bodies[Names.Uranus].AssignOrbitalElements(Names.Sun, new OrbitalElements(  74.0005,  1.3978e-5,   0.7733,  1.9e-8,    96.6612,  3.0565e-5,  19.18171, -1.55e-8,   0.047318,  7.45e-9,   142.5905, 0.011725806));
			bodies[Names.Neptune].AssignOrbitalElements(Names.Sun, new OrbitalElements(131.7806,  3.0173e-5,   1.7700, -2.55e-7,  272.8461, -6.027e-6,   30.05826,  3.313e-8,  0.008606,  2.15e-9,   260.2471, 0.005995147));
		}
	}
}
