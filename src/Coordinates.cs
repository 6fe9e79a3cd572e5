/*
 * Converts a horizontal altitude/azimuth direction into right ascension and declination in
 * degrees. AltAz2RaDec turns its degree inputs into radians and gets hour angle and declination
 * from Alt_az_to_hrAng_dec. It then adds the sidereal angle in radians, which
 * JulianDateToGreenSiderealTime supplies, and the longitude.
 */
using System;
using UnityEngine;

public static class Coordinates {
	
    /// <summary>
    /// Clamped arccosine: arguments at or beyond ±1 return 0 or π instead of reaching Math.Acos, so
    /// rounding just past the domain cannot produce NaN.
    /// </summary>
    private static double acose(double arg)
    {
    double result;  
         if (arg >= 1.0)  
  	       result = 0.0;
  	 else if (arg <= -1.0) 
  	       result = Math.PI;
  	 else	
  	       result = Math.Acos(arg);
  	  return result;
    }

	public static void AltAz2RaDec(double latitude, double longitude, double gst, 
		double alt, double az, out double RA, out double DEC) {
		
		//some pi/2 problem if az == 180 degrees
		if (az == 180.0) az = 180.1;
		
		
		//convert to radians
		double Alt = alt * (Math.PI / 180.0);
		double Az = az * (Math.PI / 180.0);
		
		//convert lat/lng to radians
		double lat_r = latitude * (Math.PI / 180.0);
		double lng_r = longitude * (Math.PI / 180.0);
		
		double hr_ang, dec;
		Alt_az_to_hrAng_dec(Alt, Az, lat_r, out hr_ang, out dec);

		RA = (hr_ang + gst) + lng_r;//own position

		RA = ((RA * (180.0 / Math.PI)) % 360.0); //to degrees
		DEC = dec * (180.0 / Math.PI);

		if (DEC < 90)
			RA += 90; //quick check of quadrant
		
		if (latitude < 0) {
			RA = RA - 180;
			DEC = 90-(DEC-90);
		}
	}

	//define long and lat as radians :3
	public static void Alt_az_to_hrAng_dec(double alt, double az, double lat, 
	                                       out double hr_ang, out double dec) {
		//http://adsabs.harvard.edu/abs/1986ASPC....1...39W
		double cos_dec, sin_dec, cos_ha;
		double cos_lat = Math.Cos(lat);
		
		// Altitudes beyond ±π/2 are folded back over the pole and the azimuth is turned by π, so
		// the same direction ends up with altitude inside ±π/2.
		if (alt > Math.PI/2) {
			alt = Math.PI - alt;
			az = az + Math.PI;
		}if (alt < -Math.PI/2) {
			alt = -Math.PI - alt;
			az = az - Math.PI;
		}
		
		sin_dec = Math.Sin(lat) * Math.Sin(alt)+ cos_lat*Math.Cos(alt)*Math.Cos(az);
		dec     = Math.Asin(sin_dec);
		
		// Near the poles cos(lat) would make the hour-angle division blow up, so the hour angle is
		// taken directly from the azimuth.
		if (cos_lat < 0.00001) {
			hr_ang = az + Math.PI;
		} else {
			cos_dec = cos_lat  * Math.Cos(dec);
			cos_ha = (Math.Sin(alt) - Math.Sin(lat) * sin_dec)/cos_dec;
			
			cos_ha = acose(-cos_ha);
			if (Math.Sin(az) > 0) {
				hr_ang = Math.PI-cos_ha;
			} else {
				hr_ang = Math.PI+cos_ha;
			}
		}
	}
	
	public static double JulianDateToGreenSiderealTime(double jd) {
		jd -= 2451545.0;
		double t = jd/36525;
		double gst;
		
		double jdt = Math.Floor(jd);
		jd -= jdt;
		gst = 280.46061837 + 360.98564736629*jd + 0.98564736629*(jdt)+
				t*t*(0.000387933 - t/38710000.0);
		
		//convert to radians
		return gst * Math.PI / 180.0;
	}
}
