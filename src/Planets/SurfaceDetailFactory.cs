/*
 * Attaches surface-feature tables to sixteen bodies and picks an ordered subset of those features
 * as each body's primary details. BuildSurfaceDetails walks the bodies in a fixed sequence. For
 * each body it fetches the Planet and hands SetSurfaceDetails an array of features, taken from a
 * per-body data class or built inline, plus an integer that differs by body. It then passes a list
 * of lookup keys to makePrimaryDetails. makePrimaryDetails resolves those keys through the same
 * Planet's GetSurfaceDetail, so it depends on SetSurfaceDetails having run first for that body.
 */
using Planets;

namespace Planets
{
	/// <summary>
    /// Creates surface details, which aren't always
    /// already created in the planet class
	/// </summary>
	public static class SurfaceDetailFactory
	{
		/// <summary>
		/// Expects every body named here to be obtainable from Planets.GetPlanet, because the
		/// returned Planet is used with no null check. Each block reuses the planet and primaryKeys
		/// variables, so the step order within a block (fetch, set details, build keys, resolve)
		/// must stay intact. Running the method again rebuilds fresh arrays for every body.
		/// </summary>
		public static void BuildSurfaceDetails()
		{
			// Earth
			Planet planet = Planets.GetPlanet(Names.Earth);
			// The second argument varies per body: 90 here, -90 for Moon, Mars, Deimos and Phobos,
			// 60 for Venus, and 0 for the rest.
			planet.SetSurfaceDetails(new EarthSurfaceDetails().GetData(), 90);
			// Earth keys take a "City, Country" form with underscores inside country names, unlike
			// the feature-name keys used for the other bodies. They must match whatever
			// GetSurfaceDetail compares against.
			string[] primaryKeys = new string[] {
					"London, United_Kingdom", "New York, United_States", "Tokyo, Japan",
					"Zurich, Switzerland", "Sydney, Australia", "Singapore, Singapore",
					"Hong Kong, Hong_Kong", "Cape Town, South_Africa", "Vancouver, Canada",
					"San Francisco, United_States", "Mumbai, India", "Moscow, Russian_Federation",
					"Rio de Janeiro, Brazil", "Mexico City, Mexico"
	        };
			// Resolves the fourteen keys above in order, so Earth's primary detail 0 is the entry
			// found for "London, United_Kingdom".
			makePrimaryDetails(primaryKeys, planet);

			// Moon
			planet = Planets.GetPlanet(Names.Moon);
			planet.SetSurfaceDetails(new MoonSurfaceDetails().GetData(), -90);
			primaryKeys = new string[] {
					"Albategnius Crater", "Apollo 11", "Apollo 14", "Apollo 15",
		            "Apollo 16", "Apollo 17", "Aristarchus Crater", "Bailly Crater",
		            "Byrgius Crater", "Clavius Crater", "Copernicus Crater", "Grimaldi Crater",
		            "Kepler Crater", "Langrenus Crater", "Longomontanus Crater", "Maginus Crater",
		            "Mons Bradley", "Mons Huygens", "Mons Rumker", "Moretus Crater", "Plato Crater",
		            "Plinius Crater", "Rheita Crater", "Stevinus Crater", "Tycho Crater",
					"Jackson Crater", "Mare Moscoviense", "Tsiolkovskiy Crater", "Jules Verne Crater",
					"Mare Orientale", "Meggers Crater", "Leibnitz Crater",
		            "Mare Crisium", "Mare Humboldtianum", "Haldane Crater", "Vavilov Crater"
	        };
			makePrimaryDetails(primaryKeys, planet);

			// Mercury
			planet = Planets.GetPlanet(Names.Mercury);
			planet.SetSurfaceDetails(new MercurySurfaceDetails().GetData(), 0);
			primaryKeys = new string[] {
    				"Beethoven Crater", "Caloris Montes", "Debussy Crater",
    				"Dostoevskij Crater", "Goethe Crater", "Kuiper Crater",
					"Messenger Crash Site", "Pantheon Fossae", "Rachmaninoff Crater",  
			        "Raphael Crater", "Rembrandt Crater", "Schiaparelli Dorsum",
			        "Shakespeare Crater", "Tolstoj Crater", "Vyasa Crater"
	        };
			makePrimaryDetails(primaryKeys, planet);

			// Venus
			planet = Planets.GetPlanet(Names.Venus);
			planet.SetSurfaceDetails(new VenusSurfaceDetails().GetData(), 60);
			primaryKeys = new string[] {
    				"Atla Regio", "Beta Regio", "Maat Mons", "Maxwell Montes", 
					"Ovda Regio", "Skadi Mons", "Thetis Regio", "Venera 10", 
					"Venera 11", "Venera 12", "Venera 13", "Venera 14",
					"Venera 4 Crash Site", "Venera 5 Crash Site", "Venera 6 Crash Site",
					"Venera 7", "Venera 8", "Venera 9"
	        };
			makePrimaryDetails(primaryKeys, planet);

			// Mars
			planet = Planets.GetPlanet(Names.Mars);
			planet.SetSurfaceDetails(new MarsSurfaceDetails().GetData(), -90);
			primaryKeys = new string[] {
    				"Arsia Mons", "Ascraeus Mons", "Cassini Crater", "Huygens Crater", 
					"Lowell Crater", "Milankovic Crater", "Olympus Mons", "Pavonis Mons",
					"Planum Australe", "Planum Boreum", "Schiaparelli Crater", 
					"Schmidt Crater", "Valles Marineris", "Viking 2 lander", 
					"Viking 1 lander", "Spirit Rover", "Phoenix Mars Lander",
					"Opportunity Rover", "Mars Science Laboratory", 
					"Mars Polar Lander Crash Site", "Mars Pathfinder",
					"Mars 6 Crash Site", "Mars 3", "Mars 2 Crash Site",
					"Beagle 2 Crash Site"
	        };
			makePrimaryDetails(primaryKeys, planet);

			// Callisto
			planet = Planets.GetPlanet(Names.Callisto);
			planet.SetSurfaceDetails(new CallistoSurfaceDetails().GetData(), 0);
			primaryKeys = new string[] {
    				"Asgard", "Bran Crater", "Gloi Crater", "Lofn Crater", 
    				"Valhalla", "Heimdall Crater", "Igaluk Crater"
	        };
			makePrimaryDetails(primaryKeys, planet);

			// Deimos
			planet = Planets.GetPlanet(Names.Deimos);
			// Deimos has no separate data class, so its two features are built inline here, each
			// with a name, two coordinates, a type and a trailing numeric value.
			planet.SetSurfaceDetails(new SurfaceDetail[]
			{
		        new GeoFeature("Swift", 12.5f, 1.8f, GeoFeature.Types.Crater, 1),
		        new GeoFeature("Voltaire", 22.0f, 356.5f, GeoFeature.Types.Crater, 1.9f)
			}, -90);
			primaryKeys = new string[] {
		        "Voltaire Crater"
	        };
			makePrimaryDetails(primaryKeys, planet);

			// Dione
			planet = Planets.GetPlanet(Names.Dione);
			planet.SetSurfaceDetails(new DioneSurfaceDetails().GetData(), 0);
			primaryKeys = new string[] {
    				"Aeneas Crater", "Dido Crater", "Erulus Crater", 
    				"Eurotas Chasmata", "Galaesus Crater", "Herbesus Crater",
		        	"Lagus Crater", "Lamyrus Crater", "Palatine Chasmata", "Sagaris Crater"
	        };
			makePrimaryDetails(primaryKeys, planet);

			// Enceladus
			planet = Planets.GetPlanet(Names.Enceladus);
			planet.SetSurfaceDetails(new EnceladusSurfaceDetails().GetData(), 0);
			primaryKeys = new string[] {
    				"Samarkand Sulci", "Diyar Planitia", "Harran Sulci", "Khorasan Fossa",
					"Cashmere Sulci", "Labtayt Sulci", "Cufa Dorsa", "Isbanir Fossa"
	        };
			makePrimaryDetails(primaryKeys, planet);

			// Europa
			planet = Planets.GetPlanet(Names.Europa);
			planet.SetSurfaceDetails(new EuropaSurfaceDetails().GetData(), 0);
			primaryKeys = new string[] {
    				"Pwyll Crater", "Adonis Linea", "Sarpedon Linea", "Euphemus Linea", 
    				"Butterdon Linea", "Phineus Linea", "Tyre", "Udaeus Linea", 
					"Minos Linea", "Cadmus Linea", "Tormsdale Linea"
	        };
			makePrimaryDetails(primaryKeys, planet);

			// Ganymede
			planet = Planets.GetPlanet(Names.Ganymede);
			planet.SetSurfaceDetails(new GanymedeSurfaceDetails().GetData(), 0);
			primaryKeys = new string[] {
    				"Anzu Crater", "Tros Crater", "Cisti Crater", "Osiris Crater", 
    				"Humbaba Crater", "Memphis Facula", "Serapis Crater", "Ashima Crater", 
    				"Andjeti Crater", "Tashmetum Crater", "Enkidu Crater", 
					"Hershef Crater", "Shu Crater", "Apophis Crater", "Punt Crater"
	        };
			makePrimaryDetails(primaryKeys, planet);

			// Hyperion
			planet = Planets.GetPlanet(Names.Hyperion);
			// Hyperion's features use the four-argument GeoFeature form and leave out the trailing
			// number given to every other GeoFeature in this file.
			planet.SetSurfaceDetails(new SurfaceDetail[]
			{
		        new GeoFeature("Bahloo", 36, 164, GeoFeature.Types.Crater),
		        new GeoFeature("Bond Lassell Dorsum", 48, 216.5f, GeoFeature.Types.Ridge),
		        new GeoFeature("Helios", 71, 228, GeoFeature.Types.Crater),
		        new GeoFeature("Jarilo", 61, 177, GeoFeature.Types.Crater),
		        new GeoFeature("Meri", 3, 189, GeoFeature.Types.Crater)
	        }, 0);
			// A single-key list still produces a one-element primary array.
			primaryKeys = new string[] {"Bond Lassell Dorsum"};
			makePrimaryDetails(primaryKeys, planet);

			// Iapetus
			planet = Planets.GetPlanet(Names.Iapetus);
			planet.SetSurfaceDetails(new IapetusSurfaceDetails().GetData(), 0);
			primaryKeys = new string[] {
    				"Malun Crater", "Jurfaleu Crater", "Falsaron Crater",
    				"Ogier Crater", "Charlemagne Crater", "Engelier Crater",
    				"Naimon Crater", "Carcassone Montes", "Toledo Montes",
		        	"Tortelosa Montes"
	        };
			makePrimaryDetails(primaryKeys, planet);

			// Io
			planet = Planets.GetPlanet(Names.Io);
			planet.SetSurfaceDetails(new IoSurfaceDetails().GetData(), 0);
			primaryKeys = new string[] {
    				"Danube Planum", "Bulicame Regio", "Babbar Patera", "Daedalus Patera", 
    				"Loki Patera", "Dusura Patera", "Arusha Patera", "Ethiopia Planum",
    				"Prometheus", "Culann Patera", "Tawhaki Patera"
	        };
			makePrimaryDetails(primaryKeys, planet);

			planet = Planets.GetPlanet(Names.Mimas);
			planet.SetSurfaceDetails(new MimasSurfaceDetails().GetData(), 0);
			primaryKeys = new string[] {
    				"Herschel Crater"
	        };
			makePrimaryDetails(primaryKeys, planet);

			// Phobos
			planet = Planets.GetPlanet(Names.Phobos);
			// Phobos reads its table from PhobosSurfaceDetails, which builds a new array on each
			// GetData call.
			planet.SetSurfaceDetails(new PhobosSurfaceDetails().GetData(), -90);
			primaryKeys = new string[] {
    				"Kepler Dorsum", "Laputa Regio", "Stickney Crater"
	        };
			makePrimaryDetails(primaryKeys, planet);
		}
		/// <summary>
		/// Builds a SurfaceDetail array of the same length and order as primaryKeys by asking the
		/// planet for each key. It then replaces the planet's primarySurfaceDetails with that array
		/// rather than merging. An empty key array yields an empty primary array, and a null one
		/// throws when its Length is read.
		/// </summary>
		private static void makePrimaryDetails(string[] primaryKeys, Planet planet)
		{
			SurfaceDetail[] details = new SurfaceDetail[primaryKeys.Length];

			for (int i = 0; i < primaryKeys.Length; i++)
			{
				string key = primaryKeys[i];
				// The lookup result is stored as returned, with no check, so a key the planet
				// cannot resolve leaves whatever GetSurfaceDetail yields for a miss in that slot.
				details[i] = planet.GetSurfaceDetail(key);
			}
			planet.primarySurfaceDetails = details;
		}
	}
}
