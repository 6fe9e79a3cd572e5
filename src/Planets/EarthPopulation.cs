using System;

namespace Planets
{
	public static class EarthPopulation
	{
		/// <summary>
		/// World population at mid-year: United Nations, "The World at Six Billion" (1999) for 1800–1900,
		/// World Population Prospects 2019 (medium variant from 2030) for 1950–2100.
		/// </summary>
		private static readonly double[] saYears = { 1800, 1850, 1900, 1950, 1960, 1970, 1980, 1990, 2000, 2010, 2020, 2030, 2050, 2100 };
		private static readonly double[] saPopulations = { 978e6, 1262e6, 1650e6, 2536.431e6, 3034.950e6, 3700.437e6, 4458.003e6,
			5327.231e6, 6143.494e6, 6956.824e6, 7794.799e6, 8548.487e6, 9735.034e6, 10875.394e6 };

		/// <summary>
		/// Linear between the estimates, held at the first and last outside them.
		/// </summary>
		public static ulong GetPopulationForDate(double jd)
		{
			// Years counted from 1 July, as the estimates are.
			double year = 1999.5 + (jd - TimeManager.J2000) / UnitConversions.YEAR_TO_DAYS;
			int k = 1;
			while (k < saYears.Length - 1 && year > saYears[k])
			{
				k++;
			}
			double t = Math.Clamp((year - saYears[k - 1]) / (saYears[k] - saYears[k - 1]), 0.0, 1.0);
			return (ulong)(saPopulations[k - 1] + t * (saPopulations[k] - saPopulations[k - 1]));
		}
	}
}
