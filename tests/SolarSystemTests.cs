/*
 * Checks the planet positions against published values for one fixed date, Earth's obliquity, the
 * Moon's distance from its orbital elements, and what happens when a system is released and
 * retained again within one frame. Every test first calls SceneRun.Start, which resets the static
 * state the planets share and builds the scene.
 */
using System;
using Planets;
using Xunit;

public class SolarSystemTests
{
	private const double kdJD = 2461388.5; // 2026-12-14 0h UT

	// Heliocentric ecliptic longitude (degrees) and distance (AU) of a position stored as (-X, Z, -Y).
	private static (double, double) eclipticLongitudeAndDistance(Vector3Double p)
	{
		// Undoing the stored axes gives atan2(Y, X); a point stored as (0, 0, -1) is at 90°, and
		// the sign swaps leave the distance unchanged.
		double longitude = Math.Atan2(-p.z, -p.x) * 180.0 / Math.PI;
		// Atan2 gives -180° to 180°, so adding 360° puts the longitude on the table's 0° to 360°
		// scale.
		return (longitude < 0 ? longitude + 360.0 : longitude, p.magnitude);
	}

	[Fact]
	public void PlacesThePlanetsAtTheirPublishedPositions()
	{
		SceneRun.Start(0.1f);
		var published = new (Names, double, double)[] {
			(Names.Mercury, 228.773, 0.4519), (Names.Venus, 112.628, 0.7187), (Names.Earth, 81.999, 0.9845),
			(Names.Mars, 120.768, 1.6343), (Names.Jupiter, 137.384, 5.3304), (Names.Saturn, 13.714, 9.4122),
			(Names.Uranus, 63.879, 19.4276), (Names.Neptune, 3.479, 29.8769), (Names.Pluto, 304.920, 35.6626) };
		foreach ((Names name, double longitude, double distance) in published)
		{
			Planet planet = Planets.Planets.GetPlanet(name);
			planet.CalculatePositionHeliocentricAtTime(kdJD);
			(double l, double r) = eclipticLongitudeAndDistance(planet.positionHeliocentric);
			Assert.True(Math.Abs(l - longitude) < 0.3 && Math.Abs(r / distance - 1) < 0.01, name + ": " + l + "° " + r + " AU");
		}
	}

	[Fact]
	public void ObliquityOfTheEclipticForTheDate()
	{
		SceneRun.Start(0.1f);
		// The method takes days since J2000, not a Julian date.
		EarthOrbitVariables earth = Planets.Planets.GetPlanet(Names.Earth).GetEarthOrbitVariables(kdJD - Planets.Planets.kdJ2000);
		// 23.436° in 2026; the obliquity shrinks by 0.013° a century (23.439° at J2000).
		Assert.InRange(earth.ecl, 23.435, 23.437);
	}

	[Fact]
	public void ASystemReleasedAndRetainedAgainBeforeTheNextFrameStaysRetained()
	{
		SceneRun.Start(0.1f);
		Planet earth = Planets.Planets.GetPlanet(Names.Earth);
		// Both calls happen before the frame that Wait runs, so the retain must undo the pending
		// release.
		earth.RetainSystemGameObjects(false);
		earth.RetainSystemGameObjects(true);
		Program.Wait(0.1f);
		Assert.True(earth.isRetained);
		Assert.Contains(earth, Planet.RetainedGameObjects);
	}

	[Fact]
	public void PlacesTheMoonFromItsHorizonsRowAtItsEpoch()
	{
		SceneRun.Start(0.1f);
		Planet moon = Planets.Planets.GetPlanet(Names.Moon);
		Planet earth = Planets.Planets.GetPlanet(Names.Earth);
		moon.CalculatePositionHeliocentricAtTime(2457328.5);
		double a = 0.002543440792953657, e = 0.07017476944244604, trueAnomaly = 108.0556257546789 * Math.PI / 180.0;
		// The conic r = a(1 - e²) / (1 + e cos ν): past 90° cos ν is negative, so r comes out
		// about 1.7% beyond a.
		double expected = a * (1 - e * e) / (1 + e * Math.Cos(trueAnomaly));
		Assert.InRange((moon.positionHeliocentric - earth.positionHeliocentric).magnitude, expected * 0.99, expected * 1.01);
	}
}
