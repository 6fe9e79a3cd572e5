using Planets;
using UnityEngine;
using Xunit;

// Slips in the data and the code, each through the code that had it.
public class SlipTests
{
	[Fact]
	public void FullMoonSeenFromEarthIsBrighterThanNewMoon()
	{
		SceneRun.Start(0.1f);
		StateManager.GoHome();
		TimeManager clock = Object.FindObjectOfType<TimeManager>();
		clock.useTimeShift = true;
		Planet moon = Planets.Planets.GetPlanet(Names.Moon);
		// The full Moon of 2015-10-27 and the new Moon of 2015-11-11, near the epoch of the Moon's orbit.
		clock.timeShiftTime = new System.DateTime(2015, 10, 27, 12, 0, 0);
		Program.Wait(0.1f);
		Assert.InRange(moon.appMag, -13f, -12.5f);
		clock.timeShiftTime = new System.DateTime(2015, 11, 11, 17, 45, 0);
		Program.Wait(0.1f);
		Assert.InRange(moon.appMag, -3f, -2.5f);
	}

	[Fact]
	public void EarthIsDrawnFlattenedAtThePoles()
	{
		SceneRun.Start(0.1f);
		Vector3 size = Planets.Planets.GetPlanet(Names.Earth).gameObject.transform.localScale;
		// Earth's flattening is 1/298.3.
		Assert.InRange(1f - size.y / size.x, 0.0033f, 0.0034f);
	}
}
