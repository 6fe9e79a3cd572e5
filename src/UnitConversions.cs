/*
 * Conversion factors: multiply a value in the first unit by the constant to get the second. The
 * paired constants in each direction are reciprocals.
 */
using UnityEngine;

public class UnitConversions {

		public const double PARSEC_TO_AU = 206264.8062;
		public const double AU_TO_PARSEC = 0.000004848136812202333; 

		public const double PARSEC_TO_LY = 3.26156;

		public const double EARTH_RADIUS_TO_KM = 6371;

		public const double AU_TO_KM = 149598000;
		public const double KM_TO_AU = 6.684581344670383e-9;

		public const double KM_TO_MILES = 0.621371;

		public const float INCHES_TO_MM = 25.4f;

		public const double YEAR_TO_DAYS = 365.25;

}
