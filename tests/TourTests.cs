using System.Globalization;
using SCKeyFrameSystem;
using UnityEngine;
using Xunit;

public class TourTests
{
	[Fact]
	public void Tour5VisitsTheMoonOnItsDateAndGivesBackTheEarthSystemView()
	{
		// Once the title has played, as the F-keys of a desktop build would need.
		SceneRun.Start(7f);
		Assert.True(StateManager.isInteractive);
		CameraWrapper cameraWrapper = CameraWrapper.GetInstance();
		Planets.Planet earth = Planets.Planets.GetPlanet(Planets.Names.Earth);
		Planets.Planet moon = Planets.Planets.GetPlanet(Planets.Names.Moon);
		Assert.Equal(StateManager.AppState.ExploringSystem, StateManager.state);
		Assert.Same(earth, StateManager.currentPlanet);
		double realDate = TimeManager.JulianDate;
		Vector3Double position = cameraWrapper.positionHeliocentric;
		Vector3Double offset = position - earth.positionHeliocentric;
		Quaternion rotation = cameraWrapper.rotation;
		float fov = cameraWrapper.verticalFOV;

		StateManager.PlayTour(Tours.Tour5);
		Program.Wait(1f);
		Assert.Equal(StateManager.AppState.TourMode, StateManager.state);
		Assert.Null(StateManager.currentPlanet);
		Assert.Equal(TimeManager.J2000, TimeManager.JulianDate);	// Tour5.txt's date keyframe (J2000.0)
		// Earth's system is solved for that date too: the Moon keeps to its orbit around the Earth.
		Assert.InRange((moon.positionHeliocentric - earth.positionHeliocentric).magnitude, 0.0023, 0.0028);
		// The look-at keyframe faces the Moon (on Cardboard the headset turns the view, so it stays unapplied).
		Vector3 toMoon = (Vector3)(moon.positionHeliocentric - cameraWrapper.positionHeliocentric).normalized;
		Assert.True(Vector3.Dot(TourManager.keyFrameSystem.lookAtAngle * Vector3.forward, toMoon) > 0.9999f);

		// The shot lasts 15 s and flies in from 8 to 3 Moon radii on the sunward side.
		double moonRadii = moon.radiusKM.x / 149597870.7;
		double startDistance = (cameraWrapper.positionHeliocentric - moon.positionHeliocentric).magnitude / moonRadii;
		double endDistance = 0;
		float tourTime = 1f;
		while (StateManager.state == StateManager.AppState.TourMode && tourTime < 20f)
		{
			endDistance = (cameraWrapper.positionHeliocentric - moon.positionHeliocentric).magnitude / moonRadii;
			Program.Wait(Program.kfFrameTime);
			tourTime += Program.kfFrameTime;
		}
		Assert.InRange(tourTime, 15f, 16f);
		Assert.InRange(startDistance, 6.5, 8.0);
		Assert.InRange(endDistance, 2.9, 3.1);

		Program.Wait(0.1f);
		Assert.Equal(StateManager.AppState.ExploringSystem, StateManager.state);
		Assert.Same(earth, StateManager.currentPlanet);
		Assert.False(TimeManager.useTourTime);
		Assert.InRange(TimeManager.JulianDate - realDate, 0.0, 0.01);
		Assert.InRange((cameraWrapper.positionHeliocentric - earth.positionHeliocentric - offset).magnitude, 0.0, 1e-9);
		Assert.InRange((cameraWrapper.positionHeliocentric - position).magnitude, 0.0, 1e-5);
		Assert.True(rotation == cameraWrapper.rotation);
		Assert.Equal(fov, cameraWrapper.verticalFOV);
		Assert.True(StateManager.isInteractive);
		Assert.Empty(SceneRun.errors);
	}

	[Fact]
	public void ATourReadsItsFileAlikeOnAPhoneThatWritesDecimalCommas()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			SceneRun.Start(7f);
			StateManager.PlayTour(Tours.Tour5);
			Program.Wait(1f);
			// As in any culture, the shot starts some 8 Moon radii from the Moon.
			Planets.Planet moon = Planets.Planets.GetPlanet(Planets.Names.Moon);
			double distance = (CameraWrapper.GetInstance().positionHeliocentric - moon.positionHeliocentric).magnitude;
			Assert.InRange(distance / (moon.radiusKM.x / 149597870.7), 6.5, 8.0);
			Assert.Empty(SceneRun.errors);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void KeyframesFollowingAPlanetSaveTheOffsetTheirLineHolds()
	{
		SceneRun.Start(0.1f);
		// Tour5.txt's first position keyframe, and a look-at keyframe with the same offset from the Moon.
		KeyFrame[] keyFrames = {
			new KFPosition(new DataString("1,1,0,0,0,0,0,-1,-1,0,0,0,1,0.0000295,-0.0000035,0.0000881,Moon")),
			new KFLookAt(new DataString("2,1,1,0,0,0,0,-1,-1,0,0,0,2,0.0000295,-0.0000035,0.0000881,Moon,0")) };
		foreach (KeyFrame keyFrame in keyFrames)
		{
			string[] fields = keyFrame.GetDataAsString().Split(',');
			Assert.Equal(0.0000295, double.Parse(fields[13], CultureInfo.InvariantCulture), 10);
			Assert.Equal(-0.0000035, double.Parse(fields[14], CultureInfo.InvariantCulture), 10);
			Assert.Equal(0.0000881, double.Parse(fields[15], CultureInfo.InvariantCulture), 10);
		}
	}

	[Fact]
	public void ATourStartedFromSkyViewEndsBackInSkyView()
	{
		SceneRun.Start(7f);
		SceneRun.GoHome();
		StateManager.PlayTour(Tours.Tour1);
		Program.Wait(1f);
		Assert.Equal(StateManager.AppState.TourMode, StateManager.state);
		Program.Wait(16f);
		Assert.Equal(StateManager.AppState.SkyView, StateManager.state);
		Assert.Contains("shown: Sky, Compass", Program.Show());
		Assert.True(StateManager.isInteractive);
		Assert.Empty(SceneRun.errors);
	}
}
