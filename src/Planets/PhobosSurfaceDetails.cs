/*
 * Holds a fixed table of twenty named surface features, each a GeoFeature with a name, two
 * coordinate values, a feature type and a trailing number. GetData builds the array anew on every
 * call, and SurfaceDetailFactory passes the result straight into the Phobos planet's
 * SetSurfaceDetails.
 */
using Planets;

namespace Planets
{
	public class PhobosSurfaceDetails : ISurfaceDetailData
	{
		public PhobosSurfaceDetails()
		{}
		/// <summary>
		/// Returns a new array with new GeoFeature objects on each call, so a caller that changes
		/// its copy does not alter later results.
		/// </summary>
		public  SurfaceDetail[] GetData()
		{
        	// Int and float literals mix freely in the numeric arguments. Most entries are
        	// craters, with one ridge, one low plain and one region.
        	return new SurfaceDetail[] {
	            new GeoFeature("Clustril", 60, 269, GeoFeature.Types.Crater, 3.4f), 
	            new GeoFeature("D Arrest", -39, 181, GeoFeature.Types.Crater, 2.1f), 
	            new GeoFeature("Drunlo", 36.5f, 268, GeoFeature.Types.Crater, 4.2f), 
	            new GeoFeature("Flimnap", 60, 10, GeoFeature.Types.Crater, 1.5f), 
	            new GeoFeature("Grildrig", 81, 165, GeoFeature.Types.Crater, 2.6f), 
	            new GeoFeature("Gulliver", 62, 197, GeoFeature.Types.Crater, 5.5f), 
	            new GeoFeature("Hall", -80, 150, GeoFeature.Types.Crater, 5.4f), 
	            new GeoFeature("Kepler Dorsum", -45, 4, GeoFeature.Types.Ridge, 15), 
	            new GeoFeature("Lagado Planitia", 19, 129, GeoFeature.Types.LowPlain, 4), 
	            new GeoFeature("Laputa Regio", 0, 95, GeoFeature.Types.Region, 14), 
	            new GeoFeature("Limtoc", -11, 306, GeoFeature.Types.Crater, 2), 
	            new GeoFeature("Opik", -7, 63, GeoFeature.Types.Crater, 2), 
	            new GeoFeature("Reldresal", 41, 321, GeoFeature.Types.Crater, 2.9f), 
	            new GeoFeature("Roche", 53, 177, GeoFeature.Types.Crater, 2.3f), 
	            new GeoFeature("Sharpless", -27.5f, 206, GeoFeature.Types.Crater, 1.8f), 
	            new GeoFeature("Shklovsky", 24, 112, GeoFeature.Types.Crater, 2), 
	            new GeoFeature("Skyresh", 52.5f, 40, GeoFeature.Types.Crater, 1.5f), 
	            new GeoFeature("Stickney", 1, 311, GeoFeature.Types.Crater, 9), 
	            new GeoFeature("Todd", -9, 207, GeoFeature.Types.Crater, 2.6f), 
	            new GeoFeature("Wendell", -1, 228, GeoFeature.Types.Crater, 1.7f), 
			};
        }
    }
}
