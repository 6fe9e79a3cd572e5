using System;
using System.Collections.Generic;
using UnityEngine;

namespace Planets
{
	public static class PlanetVisibility
	{
		// Planets with angular diameter greater than CAMERA_FOV_RESOLVE_FACTOR_MAX will necessarily be drawn in full.
		// Conversely, planets below -> CAMERA_FOV_RESOLVE_FACTOR_MIN will necessarily be partially transitioned (i.e. faded out), 
		// or undrawn.
		private const float CAMERA_FOV_RESOLVE_FACTOR_MIN = 0.01f;
		private const float CAMERA_FOV_RESOLVE_FACTOR_MAX = 0.02f;
		private const float RESOLVE_RANGE = CAMERA_FOV_RESOLVE_FACTOR_MAX - CAMERA_FOV_RESOLVE_FACTOR_MIN;

		private static CameraWrapper sCameraWrapper;
		private static float sfAppDiameterFraction;
		private static Plane[] sFrustumPlanes = new Plane[6];

		public static void SetCameraWrapper(CameraWrapper cameraWrapper)
		{
			sCameraWrapper = cameraWrapper;
		}

		/// <summary>
		/// Must run before any frustum test in a frame, since the tests read the stored planes.
		/// </summary>
		public static void SetFrustumPlanes()
		{
			sCameraWrapper.CalculateFrustumPlanes(ref sFrustumPlanes);
		}

		public static bool IsSystemInFrustum(Planet planet)
		{
			return GeometryUtility.TestPlanesAABB(sFrustumPlanes, planet.systemRenderBounds);
		}

		public static bool IsPlanetInFrustum(Planet planet)
		{
			bool isInFrustum;
			// In sky view the camera sits on the current planet, so that body is never counted as
			// in the frustum.
			if (StateManager.state == StateManager.AppState.SkyView && planet == StateManager.currentPlanet)
			{
				isInFrustum = false;
			}
			else
			{
				isInFrustum = GeometryUtility.TestPlanesAABB(sFrustumPlanes, planet.bounds);
			}

			return isInFrustum;
		}
					
		public static bool CanResolvePlanet(Planet planet)
		{	
			// Caches the fraction of the vertical field of view the body covers, read later by
			// PartiallyResolvedBrightness, so that call must follow this one for the same planet.
			sfAppDiameterFraction = (float)planet.apparentDiameter / sCameraWrapper.verticalFOV;
			return (sfAppDiameterFraction > CAMERA_FOV_RESOLVE_FACTOR_MIN);
		}
	
		/// <summary>
		/// Based on its angular diameter, this planet will be partially resolved, i.e. faded in or out.
		/// </summary>
		/// <returns>A percentage in the range [0,1] by which to scale the brightness of the planet.</returns>
		public static float PartiallyResolvedBrightness()
		{
			float scale;
			if (sfAppDiameterFraction > CAMERA_FOV_RESOLVE_FACTOR_MAX)
			{
				scale = 0.0f;
			}
			else
			{
				// Scale falls linearly from 1 at the minimum fraction to 0 at the maximum, e.g. a
				// fraction of 0.015 gives 1 - 0.5 = 0.5.
				scale = 1.0f - Mathf.Clamp01((sfAppDiameterFraction - CAMERA_FOV_RESOLVE_FACTOR_MIN) / RESOLVE_RANGE);
			}
				
			return scale;
		}

		/// <summary>
		/// Calculate the fraction of the specified planet that is currently in the view frustum, ignoring near and far planes.
		/// </summary>
		public static float GetFractionInFrustum(Planet planet)
		{
			float fraction = 1.0f;
			foreach (Plane plane in sFrustumPlanes)
			{
				// Signed distance from the plane to the bounds centre; positive values lie on the
				// inner side of the plane.
				float distanceToCenter = Vector3.Dot(plane.normal, planet.bounds.center) + plane.distance;
				if (distanceToCenter > -planet.bounds.extents.x)
				{
					// Treats the body as a span of 2 * extents.x along the normal, e.g. a centre
					// sitting exactly on the plane gives 0.5; the x extent alone stands in for the
					// radius.
					fraction *= Mathf.Clamp01((distanceToCenter + planet.bounds.extents.x) / 2.0f / planet.bounds.extents.x);
				}
				else
				{
					// if any plane tests as negative with the extent of the bounds, then it's outside of the frustum
					return 0.0f;
				}
			}

			return fraction;
		}
	}

	public class VisibilityManager
	{
		private List<Planet> maVisiblePlanets;
		private List<Planet> maVisiblePlanetsCache;

		public VisibilityManager(int count)
		{
			maVisiblePlanets = new List<Planet>(count);
			maVisiblePlanetsCache = new List<Planet>(count);
		}

		public List<Planet> visiblePlanets
		{
			get
			{
				return maVisiblePlanets;
			}
		}

		public void Add(Planet planet)
		{
			// The isVisible flag keeps a planet from entering the list twice in one frame.
			if (!planet.isVisible)
			{
				planet.isVisible = true;
				maVisiblePlanets.Add(planet);
			}
		}

		/// <summary>
		/// Resets the per-planet flag as well as the list, so Add works again next frame.
		/// </summary>
		public void Clear()
		{
			foreach (Planet planet in maVisiblePlanets)
			{
				planet.isVisible = false;
			}

			maVisiblePlanets.Clear();
		}

		/// <summary>
		/// Compares this frame's list with the previous one, then copies this frame's list as the
		/// new previous one; call once per frame after all Adds.
		/// </summary>
		public void Update()
		{
			// disable labels for planets that were initially visible but invisible this frame.
			foreach (Planet planet in maVisiblePlanetsCache)
			{
				if (!maVisiblePlanets.Contains(planet) && UserInterface.LabelManager.HasLabel(planet))
				{
					UserInterface.LabelManager.RemoveLabel(planet);
				}
			}

			maVisiblePlanetsCache.Clear();
			
			int length = maVisiblePlanets.Count;
			for (int i = 0; i < length; i++)
			{
				Planet planet = maVisiblePlanets[i];
				maVisiblePlanetsCache.Add(planet);
			}
		}
	}
}
