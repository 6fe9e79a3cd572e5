using Planets;
using UnityEngine;
using UserInterface;
using Xunit;

/// <summary>Sky view, surface details and preferences, run as a user through the host; auto exposure.</summary>
public class SkyJourneyTests
{
	private static float skyMaterial(string property)
	{
		return GameObject.Find("Sky").GetComponent<MeshRenderer>().sharedMaterials[0].GetFloat(property);
	}

	[Fact]
	public void SkyViewShowsTheSkyOfThePlace()
	{
		SceneRun.StartAtFixedTime(7f);
		SceneRun.GoHome();
		Assert.Equal(StateManager.AppState.SkyView, StateManager.state);
		Assert.Contains("shown: Sky, Compass", Program.Show());
		// Facing the north horizon shows the declination 90° - latitude: Guildford without a fix, at night;
		// then the fix, Sydney, in the afternoon.
		Assert.InRange(CameraWrapper.GetInstance().raDec.y, 38.6f, 38.9f);
		Assert.Equal(2f, skyMaterial("sunsetMultiplier"));
		LocationService.SetFix(-33.87f, 151.21f);
		Program.Wait(0.1f);
		Assert.InRange(CameraWrapper.GetInstance().raDec.y, 56.0f, 56.3f);
		Assert.Equal(0f, skyMaterial("sunsetMultiplier"));
		Assert.Empty(SceneRun.errors);
	}

	[Fact]
	public void GazingAtAStarInSkyViewTypesItsInformation()
	{
		SceneRun.StartAtFixedTime(7f);
		SceneRun.GoHome();
		SceneRun.LookAtRaDec(101.29f, -16.72f);
		Program.Wait(8f);
		string show = Program.Show();
		Assert.Contains("\"Canis Major\"", show);
		Assert.Contains("\"Sirius\"", show);
		Assert.Contains("\"Hot white star\"", show);
		Program.Wait(8f);
		Assert.Contains("\"8.6 LY\"", Program.Show());
		Program.Wait(16f);
		Assert.Contains("\"Apparent Magnitude\"", Program.Show());
		Assert.Empty(SceneRun.errors);
	}

	[Fact]
	public void AFlightFromSkyViewTakesABookmarkOfTheViewAndTheWayBackRestoresIt()
	{
		SceneRun.StartAtFixedTime(7f);
		SceneRun.GoHome();
		CameraWrapper cameraWrapper = CameraWrapper.GetInstance();
		Quaternion rotation = cameraWrapper.rotation;
		Planet jupiter = Planets.Planets.GetPlanet(Names.Jupiter);
		SceneRun.LookAt(jupiter.selectablePosition);
		Program.Wait(3f);
		Assert.Same(jupiter, SelectionManager.GetInstance().selectedObject);
		Program.Trigger();
		Program.Wait(0.1f);
		Assert.Equal(StateManager.AppState.Flying, StateManager.state);
		SceneRun.Arrive();
		Assert.Equal(StateManager.AppState.ExploringSystem, StateManager.state);
		Assert.Same(jupiter, StateManager.currentPlanet);
		Assert.False(StaticAccess.IsActive(typeof(Sky)));

		Program.Look(0f, 0f);
		Program.Key(KeyCode.Escape);
		SceneRun.Arrive();
		Assert.Same(Planets.Planets.sun, StateManager.currentPlanet);
		Program.Key(KeyCode.Escape);
		Program.Wait(1f);
		Assert.Equal(StateManager.AppState.SkyView, StateManager.state);
		// On Cardboard the view is the rig's turn times the head's at a fixed 96°; the bookmark brings back the overlays.
		Assert.True(rotation == cameraWrapper.rotation);
		Assert.Contains("shown: Sky, Compass", Program.Show());
		Assert.Empty(SceneRun.errors);
	}

	[Fact]
	public void TheIrisClosesWithTheSunInViewAndOpensLookingAway()
	{
		SceneRun.StartAtFixedTime(7f, () => LocationService.SetFix(-33.87f, 151.21f));
		SceneRun.GoHome();
		// Facing north in Sydney's afternoon, the Sun out of view: the iris is open.
		Material skyBox = Object.FindObjectOfType<SkyBoxRenderer>().skyBoxMaterial;
		float opacity = skyMaterial("skyOpacity");
		float exposure = skyBox.GetFloat("_Exposure");
		SceneRun.LookAt(Planets.Planets.sun.selectablePosition);
		Program.Wait(3f);
		// Closed, it leaves the sky dome 60% of its opacity and the sky box its least exposure in sky view.
		Assert.InRange(skyMaterial("skyOpacity") / opacity, 0.6f, 0.61f);
		Assert.InRange(skyBox.GetFloat("_Exposure"), 0.2f, 0.21f);
		Program.Look(0f, 0f);
		Program.Wait(3f);
		Assert.InRange(skyMaterial("skyOpacity") / opacity, 0.99f, 1f);
		Assert.InRange(skyBox.GetFloat("_Exposure") / exposure, 0.99f, 1f);
		Assert.Empty(SceneRun.errors);
	}

	[Fact]
	public void SurfaceDetailsLabelEarthAndTheUserAndGazeSelectsOneWithTheCircle()
	{
		SceneRun.StartAtFixedTime(7f, () => {
			LocationService.SetFix(51.51f, -0.13f);
			PlayerPrefs.SetInt("SurfaceDetailsEnabled", 1);
		});
		Planet earth = Planets.Planets.GetPlanet(Names.Earth);
		SceneRun.LookAt(earth.selectablePosition);
		Program.Wait(3f);
		Program.Trigger();
		Program.Wait(35f);
		Assert.Equal(StateManager.AppState.ExploringPlanet, StateManager.state);
		// The primary places are labelled, and "You are here" stands where London is.
		Assert.Contains("\"Tokyo\"", Program.Show());
		Vector3 here = GameObject.Find("You are here Label").transform.position;
		Assert.True(Vector3.Distance(here, GameObject.Find("London Label").transform.position) < 0.01f * here.magnitude);
		// Places stand beside their neighbours: Djibouti by Addis Ababa, Maputo by Mbabane.
		Assert.True(degreesApart(earth, "Djibouti, Djibouti", "Addis Ababa, Ethiopia") < 6f);
		Assert.True(degreesApart(earth, "Maputo, Mozambique", "Mbabane, Swaziland") < 2f);

		// Gazing at a place without a label on the day side (Asia at 02:30 UTC) draws the circle selector,
		// then selects it with its label.
		Assert.DoesNotContain("\"Colombo\"", Program.Show());
		SceneRun.LookAt(surfacePoint(earth.GetSurfaceDetail("Colombo, Sri_Lanka")));
		Program.Wait(0.3f);
		Assert.Contains("shown: Circle Selector", Program.Show());
		Assert.DoesNotContain("\"Colombo\"", Program.Show());
		Program.Wait(1f);
		Assert.DoesNotContain("Circle Selector", Program.Show());
		Assert.Contains("\"Colombo\"", Program.Show());
		Assert.Empty(SceneRun.errors);
	}

	private static float degreesApart(Planet planet, string place, string otherPlace)
	{
		Vector3 position, normal, otherNormal;
		planet.GetSurfaceDetail(place).GetSurfaceVectors(out position, out normal);
		planet.GetSurfaceDetail(otherPlace).GetSurfaceVectors(out position, out otherNormal);
		return Mathf.Acos(Vector3.Dot(normal.normalized, otherNormal.normalized)) * Mathf.Rad2Deg;
	}

	private static Vector3 surfacePoint(SurfaceDetail detail)
	{
		Vector3 position, normal;
		detail.GetSurfaceVectors(out position, out normal);
		return position;
	}

	[Fact]
	public void GridSphereShowsInSkyViewFromTheStoredPreferenceAndHidesWhenSwitchedOff()
	{
		SceneRun.Start(7f, () => PlayerPrefs.SetInt("GridSphereEnabled", 1));
		Assert.DoesNotContain("GridSphere", Program.Show());
		SceneRun.GoHome();
		Assert.Contains("shown: Sky, GridSphere, Compass", Program.Show());
		PreferencesManager.SetBool(PreferenceNames.GridSphereEnabled, false);
		Program.Wait(0.1f);
		Assert.Contains("shown: Sky, Compass", Program.Show());
		Assert.Empty(SceneRun.errors);
	}
}
