using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SkyTests
{
	private const uint kuSiriusId = 32263;

	[Fact]
	public void CatalogueLoadsItsNamedStarsWhereTheyAre()
	{
		SceneRun.Start(0.1f);
		Assert.Equal("Sirius", StarNames.GetNameForStar(kuSiriusId));
		// Render positions keep the stars' frame: (-x, z, -y) of the equatorial position.
		Vector3 p = UnityEngine.Object.FindObjectOfType<Stars>().GetStarRenderPositionFromID(kuSiriusId).normalized;
		double ra = (Math.Atan2(-p.z, -p.x) * 180.0 / Math.PI + 360.0) % 360.0;
		double dec = Math.Asin(p.y) * 180.0 / Math.PI;
		Assert.InRange(ra, 100.8, 101.8);
		Assert.InRange(dec, -17.2, -16.2);
	}

	[Fact]
	public void ShowsTheConstellationInViewOnTheFirstFrame()
	{
		SceneRun.Start(1f);
		SceneRun.LookAtRaDec(340f, 20f);
		Program.Wait(Program.kfFrameTime);
		Assert.Contains("\"Pegasus\"", Program.Show());
		SceneRun.LookAtRaDec(15f, -48f);
		Program.Wait(Program.kfFrameTime);
		Assert.Contains("\"Phoenix\"", Program.Show());
		Assert.Empty(SceneRun.errors);
	}

	[Fact]
	public void SkyFadesOutAndBackOverTheDuration()
	{
		SceneRun.Start(0.1f);
		// Exploring a system switched the sky off and hid it; switching it on shows it again.
		StaticAccess.SetActive(typeof(Sky), true, 0f);
		Program.Wait(0.1f);
		Sky sky = UnityEngine.Object.FindObjectOfType<Sky>();
		PropertyInfo animatedValue = typeof(StaticAccess).GetProperty("animatedValue", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Equal(1f, (float)animatedValue.GetValue(sky));
		StaticAccess.SetActive(typeof(Sky), false, 0.25f);
		Program.Wait(0.1f);
		Assert.InRange((float)animatedValue.GetValue(sky), 0.3f, 0.8f);
		Program.Wait(0.2f);
		Assert.Equal(0f, (float)animatedValue.GetValue(sky));
		StaticAccess.SetActive(typeof(Sky), true, 0.25f);
		Program.Wait(0.3f);
		Assert.Equal(1f, (float)animatedValue.GetValue(sky));
		Assert.Empty(SceneRun.errors);
	}
}
