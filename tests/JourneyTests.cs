using System.Collections.Generic;
using Planets;
using UnityEngine;
using UserInterface;
using Xunit;

/// <summary>
/// The user's journeys from the headset through the host's scene: gaze selection, tap to fly and back; orbit lines.
/// </summary>
public class JourneyTests
{
	[Fact]
	public void GazingAtTheMoonSelectsItDrawsTheRingAndTypesItsCategoriesInTurn()
	{
		SceneRun.StartAtFixedTime(8f);
		Planet moon = Planets.Planets.GetPlanet(Names.Moon);
		SceneRun.LookAt(moon.selectablePosition);
		// Gaze held 0.1 s, selection delay 0.4 s, ring drawn over 0.3 s.
		Program.Wait(1f);
		Assert.Same(moon, SelectionManager.GetInstance().selectedObject);
		Color lineColor = LabelManager.selectedLabel.lineColor;
		// The ring fades in with the label, a frame behind it.
		Material ring = GameObject.Find("Selection Ring").GetComponent<MeshRenderer>().material;
		Assert.InRange(ring.GetColor("_TintColor").a, lineColor.a - 0.05f, lineColor.a);
		lineColor.a = 1f;
		Assert.Equal(LabelManager.SelectedColor, lineColor);
		Assert.Matches("\"tap to travel\" at \\([\\d.]+, [\\d.]+\\)\n", Program.Show());

		Program.Wait(6f);
		string shown = Program.Show();
		Assert.Contains("\"System\"", shown);
		Assert.Contains("\"Order in System\"", shown);
		Assert.Contains("\"1st moon of Earth\"", shown);
		Program.Wait(12f);
		shown = Program.Show();
		Assert.Contains("\"Metrics\"", shown);
		Assert.Contains("\"3476.28 KM\"", shown);
		Assert.DoesNotContain("1st moon of Earth", shown);
		Assert.Empty(SceneRun.errors);
	}

	[Fact]
	public void TriggerFliesToTheSelectedBodyAndOnTheExploredBodyOpensTheVRMenu()
	{
		SceneRun.StartAtFixedTime(8f);
		Planet sun = Planets.Planets.sun;
		AudioManager audio = UnityEngine.Object.FindObjectOfType<AudioManager>();
		SceneRun.LookAt(sun.selectablePosition);
		Program.Wait(1f);
		Assert.Same(sun, SelectionManager.GetInstance().selectedObject);
		// Another system: the Sun's system view, with the outer-system ambience.
		tap();
		Assert.InRange(fly(), 10f, 30f);
		Assert.Equal(StateManager.AppState.ExploringSystem, StateManager.state);
		Assert.Same(sun, StateManager.currentPlanet);
		Program.Wait(1f);
		Assert.Contains(audio.ambientAudioSources, s => s.isPlaying && s.clip == audio.ambientAudioClips[3]);

		// The same system: close to the Sun, near something big. A new pick needs the gaze to leave the
		// last one (the Sun, before the flight) and settle again.
		SceneRun.LookAt(sun.selectablePosition, 5f);
		Program.Wait(0.5f);
		SceneRun.LookAt(sun.selectablePosition);
		Program.Wait(1f);
		tap();
		Assert.InRange(fly(), 10f, 30f);
		Assert.Equal(StateManager.AppState.ExploringPlanet, StateManager.state);
		Assert.Same(sun, StateManager.currentPlanet);
		Program.Wait(1f);
		Assert.Contains(audio.ambientAudioSources, s => s.isPlaying && s.clip == audio.ambientAudioClips[7]);

		// Off the middle of the Sun, still on its disc.
		SceneRun.LookAt(sun.selectablePosition, 4f);
		Program.Wait(1f);
		tap();
		Assert.True(StateManager.isVRMenuActive);
		Program.Key(KeyCode.Escape);
		Assert.False(StateManager.isVRMenuActive);
		Assert.Equal(StateManager.AppState.ExploringPlanet, StateManager.state);
		Assert.Empty(SceneRun.errors);
	}

	[Fact]
	public void BackFliesFromTheMoonToEarthsSystemThenTheSunsThenHomeToTheSky()
	{
		SceneRun.StartAtFixedTime(8f);
		Planet moon = Planets.Planets.GetPlanet(Names.Moon);
		SceneRun.LookAt(moon.selectablePosition);
		Program.Wait(1f);
		tap();
		fly();
		Assert.Equal(StateManager.AppState.ExploringPlanet, StateManager.state);
		Assert.Same(moon, StateManager.currentPlanet);

		Program.Key(KeyCode.Escape);
		fly();
		Assert.Equal(StateManager.AppState.ExploringSystem, StateManager.state);
		Assert.Equal(Names.Earth, StateManager.currentPlanet.ename);

		Program.Key(KeyCode.Escape);
		fly();
		Assert.Equal(StateManager.AppState.ExploringSystem, StateManager.state);
		Assert.Same(Planets.Planets.sun, StateManager.currentPlanet);

		Program.Key(KeyCode.Escape);
		Program.Wait(1f);
		Assert.Equal(StateManager.AppState.SkyView, StateManager.state);
		Assert.Equal(Names.Earth, StateManager.currentPlanet.ename);
		Assert.Empty(SceneRun.errors);
	}

	[Fact]
	public void BackWhileTheSelectionDelayRunsFliesWithoutSelectingAfterwards()
	{
		SceneRun.StartAtFixedTime(8f);
		// The gaze has settled (0.1 s) and the 0.4 s delay before the Moon is selected is running.
		SceneRun.LookAt(Planets.Planets.GetPlanet(Names.Moon).selectablePosition);
		Program.Wait(0.2f);
		Program.Key(KeyCode.Escape);
		Program.Wait(1f);
		Assert.Equal(StateManager.AppState.Flying, StateManager.state);
		Assert.Null(SelectionManager.GetInstance().selectedObject);
		Assert.Empty(SceneRun.errors);
	}

	[Fact]
	public void TheSelectedMoonsOrbitLineLiesRoundEarthAndArrivingInTheSunsSystemDrawsThePlanets()
	{
		SceneRun.StartAtFixedTime(8f);
		Planet moon = Planets.Planets.GetPlanet(Names.Moon);
		Planet earth = Planets.Planets.GetPlanet(Names.Earth);
		SceneRun.LookAt(moon.selectablePosition);
		Program.Wait(1f);
		// Round Earth where it is now, the Moon near its apogee.
		GameObject line = GameObject.Find("Moon Orbit Line");
		float radius = Vector3.Distance(moon.selectablePosition, earth.selectablePosition);
		foreach (Vector3 vertex in line.GetComponent<MeshFilter>().sharedMesh.vertices)
			Assert.InRange(Vector3.Distance(line.transform.TransformPoint(vertex), earth.selectablePosition), 0.8f * radius, 1.1f * radius);
		// Selecting another body drops it.
		SceneRun.LookAt(Planets.Planets.sun.selectablePosition);
		Program.Wait(1f);
		Assert.False(OrbitLineManager.HasOrbitLine(moon));

		Program.Key(KeyCode.Escape);
		fly();
		Assert.True(OrbitLineManager.HasOrbitLine(earth));
		Assert.True(OrbitLineManager.HasOrbitLine(Planets.Planets.GetPlanet(Names.Jupiter)));
		Assert.Empty(SceneRun.errors);
	}

	// The trigger acts when it is released, on the next frame.
	private static void tap()
	{
		Program.Trigger();
		Program.Wait(Program.kfFrameTime);
	}

	// Runs the flight to its end and returns its length in seconds. Frame by frame the close scale that
	// the shaders get ("systemRanges") blends from the departure's to the destination's.
	private static float fly()
	{
		Assert.Equal(StateManager.AppState.Flying, StateManager.state);
		Material probe = new Material(Shader.Find("Planetarium/Planets"));
		List<Vector4> ranges = new List<Vector4>();
		float start = Time.time;
		while (StateManager.state == StateManager.AppState.Flying && Time.time - start < 60f)
		{
			Program.Wait(Program.kfFrameTime);
			SystemScaleManager.SetMaterialProperties(probe, false);
			ranges.Add(probe.GetVector("systemRanges"));
		}
		Vector4 first = ranges[0], last = ranges[ranges.Count - 1];
		Assert.NotEqual(first, last);
		Assert.Contains(ranges, r => !r.Equals(first) && !r.Equals(last));
		return Time.time - start;
	}
}
