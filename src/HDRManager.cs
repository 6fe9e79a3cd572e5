using UnityEngine;

/// <summary>
/// Totals the brightness of visible bodies each frame for exposure.
/// </summary>
public class HDRManager : MonoBehaviour
{
	const float HDR_STAR_BRIGHTNESS = 60000.0f;
	
	private static HDRManager sInstance = null;
	
	public static Lens lens
	{
		get{ return sInstance.mLens; }
	}
	
	private Lens mLens;

	void Start()
	{
		mLens = new Lens();
		
		sInstance = this;
	}
	
	void Update()
	{
		mLens.ClearSceneLuminance();
		
		Planets.Planets planets = Planets.Planets.GetInstance();
		foreach(Planets.Planet planet in planets.visibilityManager.visiblePlanets)
		{
			// Only bodies inside the frustum contribute; luminance is reset each frame before
			// being summed again.
			if(planet.isInFrustum)
			{
				// don't render earth if it's the skyview earth
				// because it'll mess with the exposure
				if(planet.ename == Planets.Names.Earth && StateManager.state == StateManager.AppState.SkyView)
				{
					continue;
				}
				
				// set the luminance of the light sources
				// calculate what fraction of the planet is in the frustum
				float fraction = Planets.PlanetVisibility.GetFractionInFrustum(planet);
				
				float luminance;
				// the star always uses the primary brightness
				if(planet.ename == Planets.Names.Sun)
				{
					// The Sun always contributes a fixed high brightness, while other bodies scale
					// with their lit phase.
					luminance = HDR_STAR_BRIGHTNESS;
				}
				else
				{
					luminance = planet.phase * 6.0f;
				}
				// Weighted by how much of the screen the visible part of the body covers.
				float screenFraction = planet.screenFraction * fraction;
				
				mLens.IncreaseLuminance( screenFraction, luminance );
			}
		}
		
		mLens.Update();
	}
}
