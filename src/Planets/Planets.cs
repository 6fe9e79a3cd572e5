/*
 * Places and draws the solar system each frame, starting from the Sun and walking the body tree.
 * Update solves every orbit it reaches, turns true distances into apparent magnitude and angular
 * size, and moves each body to a compressed camera-relative position scaled so it still covers the
 * right angle. It collects visible bodies in a VisibilityManager, then for each one picks a mesh
 * or a sprite, and handles brightness, labels, bloom and cursor selection. Start must run before
 * Update or any static accessor, because it fills the body dictionary and sets the shared
 * instance.
 */
using System;
using System.Collections.Generic;
using UserInterface;
using UnityEngine;

namespace Planets
{
	public class Planets : MonoBehaviour, ISelectable
	{
		public const string MATERIAL_PATH = "Materials/Planets/";
		public const double kdJ2000 = TimeManager.J2000;

		/// <summary>
		/// Not read anywhere in this class.
		/// </summary>
		public double worldScale = 2000.0;
		public float PLANET_EXTRA_SCALE_FACTOR = 10.0f;
		
		private const float PLANET_BRIGHTEST_APPMAG = -4.6f;
		
		public StarRenderer starRenderer;
		public CameraWrapper cameraWrapper;
		public Light sunLight;
		private LensFlareController mLensFlareController;
		public PlanetBlooms planetBlooms;
		public PlanetBlooms sunBlooms;
		
		private Dictionary<Names, Planet> maSolarSystemBodiesDictionary;
		
		/// <summary>
		/// Lower bound on render distance for the Moon while flying from sky view to it; see
		/// CameraRelativePosition.
		/// </summary>
		public double MINIMUM_VR_DISTANCE = 0.4f;

		private Planet mEarth;
		private Planet mSun;
		private static float sfEclipticAngle = 0.0f;
		private Quaternion mEclipticRotation;
		private static EarthOrbitVariables sEarthOrbitVariables;

		private VisibilityManager mVisibilityManager;

		/// <summary>
		/// Vertical field of view in degrees below which a body's whole system is walked in sky
		/// view when its bounds are in the frustum.
		/// </summary>
		private float SYSTEM_DRAW_FOV_THRESHOLD = 10f;
		
		private const float BLOOM_FADE_MIN = 0.1f;
		private const float BLOOM_FADE_MAX = 0.4f;
		
		/// <summary>
		/// Set in Start; the static members below dereference it, so calling them before Start
		/// throws, except GetPlanet, which returns null.
		/// </summary>
		private static Planets sInstance = null;
		public static Planets GetInstance()
		{
			return sInstance;
		}
		
		public float brightnessForLabelLimit = 0.1f;

		public Dictionary<Names, Planet> solarSystemBodiesDictionary
		{
			get 
			{
				return maSolarSystemBodiesDictionary;
			}
		}
		
		public static Planet sun 
		{ 
			get 
			{
				return sInstance.mSun;
			}
		}

		public static EarthOrbitVariables EarthOrbitVariables   
		{
			get
			{
				return sEarthOrbitVariables;
			}
		}

		public VisibilityManager visibilityManager
		{
			get
			{
				return mVisibilityManager;
			}
		}

 		private void Start() 
		{	
			sInstance = this;
			
			maSolarSystemBodiesDictionary = PlanetFactory.BuildSolarSystemBodies();
			
			SurfaceDetailFactory.BuildSurfaceDetails();

			// The list capacity equals the number of bodies, which is the most that can be visible
			// at once.
			mVisibilityManager = new VisibilityManager(maSolarSystemBodiesDictionary.Count);
			
			StarRenderer.planetCount = maSolarSystemBodiesDictionary.Count;
			
			// The Sun is the root of the hierarchy and is retained, so its game object is kept
			// between frames.
			mSun = maSolarSystemBodiesDictionary[Names.Sun];
			mSun.RetainGameObject(true);
			mEarth = maSolarSystemBodiesDictionary[Names.Earth];
			
			// Orbital data has to be assigned before Pluto gets its own solver and before the
			// shared solver is set up.
			OriginalOrbitalElementsData.AssignOrbitalElementsToPlanets(maSolarSystemBodiesDictionary);
			PlanetsHorizonsData.AssignHorizonsDataToPlanets(maSolarSystemBodiesDictionary);
			Planet pluto = maSolarSystemBodiesDictionary[Names.Pluto];
			pluto.AssignPlutoOrbitSolver(Names.Sun);
			OriginalOrbitSolver.Initialise();

			PlanetMesh.Setup();

			// PlanetVisibility reads this wrapper in SetFrustumPlanes and CanResolvePlanet, so it
			// must be set before the first Update.
			PlanetVisibility.SetCameraWrapper(cameraWrapper);

			mLensFlareController = sunLight.GetComponent<LensFlareController>();
		}
		
		public static Planet GetPlanet(Names name)
		{
			if (sInstance == null)
			{
				return null;
			}
			
			if (sInstance.maSolarSystemBodiesDictionary == null)
			{
				return null;
			}
			
			if (sInstance.maSolarSystemBodiesDictionary.ContainsKey(name))
			{
				return sInstance.maSolarSystemBodiesDictionary[name];
			}

			Debug.Log("Attempting to get a planet that doesn't exist: " + name);
			return null;
		}
		
		/// <summary>
		/// Writes appMag, phase (sky view only), appDiameterAt1AU and apparentDiameter on the
		/// planet, measuring all distances from the camera's heliocentric position.
		/// </summary>
		private void updateBodyMetrics(Planet planet, bool isOnEarth)
		{
			double distanceToSunFromEarth = mSun.heliocentricDistanceFrom(cameraWrapper.positionHeliocentric);
			float appMag = planet.absMag;
			double distanceToEarthFromPlanet = planet.heliocentricDistanceFrom(cameraWrapper.positionHeliocentric);

			// For the star, appMag gets 5 × (log10(m) − 1), where m is the camera–Sun distance
			// multiplied by the constant.
			if (planet.type == BodyTypes.Star)
			{
				double m = distanceToSunFromEarth * 4.848136812202333e-06;
				appMag += 5.0f * (Mathf.Log10((float)m) - 1);
			}
			else
			{
				double distanceFromSun = planet.heliocentricDistanceFrom(mSun.positionHeliocentric);
				double product = distanceToEarthFromPlanet*distanceFromSun;
				// Law of cosines with sides d (camera–planet), r (Sun–planet) and R (Sun–camera)
				// gives the angle at the planet; for d = r = 1 and R = √2 the cosine is 0 and the
				// angle is 90°.
				double elongationAngle = System.Math.Acos((distanceToEarthFromPlanet*distanceToEarthFromPlanet + distanceFromSun*distanceFromSun - distanceToSunFromEarth*distanceToSunFromEarth) / (2.0 * product));
				// Acos returns radians; this converts to degrees, so the 90° example gives 90.
				float lfPAD_D = (float)(57.29577951308232 * elongationAngle);

				Vector3Double sunToPlanet = (planet.positionHeliocentric - mSun.positionHeliocentric).normalized;
				Vector3Double planetToCamera = (cameraWrapper.positionHeliocentric - planet.positionHeliocentric).normalized;

				float dotProduct = (float)Vector3Double.Dot(planetToCamera, sunToPlanet);
				dotProduct = Mathf.Clamp(dotProduct, -1.0f, 1.0f);
				// Equals 0 when the camera lies on the Sun's side of the planet (dot = −1) and π
				// when it lies behind the planet.
				float phaseAngle = Mathf.PI - Mathf.Acos(dotProduct);

				if (planet.ename == Names.Halimede)
				{
					Debug.Log("lfPAD of Halimede = " + lfPAD_D);
				}

				// Distance term: with d = r = 1 the product is 1 and nothing is added.
				appMag += 5.0f * Mathf.Log10((float)product);

				if (StateManager.state == StateManager.AppState.SkyView)
				{
					// Each case adds a phase correction in degrees; with a 90° angle Mars gets
					// 0.016 × 90 = 1.44.
					switch (planet.ename)
					{
						case Names.Mercury:
							{
								float degrees = lfPAD_D;
								float degrees2 = degrees*degrees;
								float degrees3 = degrees2*degrees;

								appMag += 0.038f * degrees - 0.000273f*degrees2 + 0.000002f*degrees3;
							}
							break;
						case Names.Venus:
							{
								float degrees = lfPAD_D;
								float degrees2 = degrees*degrees;
								float degrees3 = degrees2*degrees;

								appMag += 0.0009f*degrees + 0.000239f*degrees2 - 0.00000065f*degrees3;
							}
							break;
						case Names.Moon:
							// Seen from Earth the Moon's magnitude replaces everything above:
							// phase angle 0 gives phase 1 and −12.9, phase angle π gives phase 0
							// and −2.5.
							if (isOnEarth)
							{
								double phase = (1.0 + System.Math.Cos(phaseAngle)) * 0.5;
								appMag = -((float)phase * 10.4f + 2.5f);
							}
							else
							{
								appMag += 0.001f * phaseAngle;
							}
							break;
						case Names.Mars:
							appMag += 0.016f * lfPAD_D;
							break;
						case Names.Jupiter:
							appMag += 0.005f * lfPAD_D;
							break;
						case Names.Saturn:
							{
								float latitudeFactor =  0;
							
								appMag += 0.044f * lfPAD_D + latitudeFactor;
							}
							break;
						default:
							appMag += 0.001f * lfPAD_D;
							break;
					}

					// It's not mathematically derived, but this factor is sufficient
					planet.phase = 1f - lfPAD_D / 180f;
				}
				else
				{
					// The more advanced version of this is above.  However, as we're in the solar system and not a particular planet
					// we're focusing more on an artistic perspective than a mathmatical one.  
					appMag += 0.038f * lfPAD_D;
				}
			}

			planet.appMag = appMag;

			// Angular diameter at 1 AU from the equatorial diameter (radiusKM.x is the radius,
			// hence × 2).
			planet.appDiameterAt1AU = MathHelper.AngularDiameterDegreesFromSize(planet.radiusKM.x * 2.0 * UnitConversions.KM_TO_AU);

			// record the apparent diameter as a difference from 1 AU for scaling
			planet.apparentDiameter = planet.appDiameterAt1AU / minimumDistanceFromPlanet(planet, distanceToEarthFromPlanet);
		}
		
		/// <summary>
		/// Clamps a distance in AU so it is never below the body's smaller radius, which keeps the
		/// divisions that use it finite when the camera is at or inside the body.
		/// </summary>
		private double minimumDistanceFromPlanet(Planet planet, double distance)
		{
			double kmMinRadius = System.Math.Min(planet.radiusKM.x, planet.radiusKM.y);
			
			double minAU = kmMinRadius * UnitConversions.KM_TO_AU;

			if (distance < minAU)
			{
				distance = minAU;
			}
			
			return distance;
		}

		/// <summary>
		/// localPosition is the compressed camera-relative position. theta is the angle the body
		/// would cover at that render distance, and rescale is true apparent diameter divided by
		/// theta, so the scaled size covers the true angle; a body really at 10 AU drawn at 0.5
		/// gets rescale (D/10)/(D/0.5) = 0.05.
		/// </summary>
		private void updateRenderPositionAndScale(Planet planet, Vector3 localPosition)
		{
			Vector3 renderPosition = transform.TransformVector(localPosition);
			planet.selectablePosition = renderPosition;
			
			float distance = (float)minimumDistanceFromPlanet(planet, localPosition.magnitude);

			double angularDegreesAt1AU = planet.appDiameterAt1AU;
			double theta = angularDegreesAt1AU / distance;
			
			float rescale = (float)(planet.apparentDiameter / theta);
			float scale = (float)MathHelper.SizeFromAngularDiameterDegrees(theta, distance);

			scale *= rescale;

			planet.systemScale = rescale;
			
			// The ratio of polar to equatorial radius flattens the y axis for oblate bodies.
			float factor = planet.radiusKM.y / planet.radiusKM.x;
			
			planet.size = new Vector3(scale, scale*factor, scale);
		}
		
		private bool shouldCalculateSystemLogic(Planet planet)
		{
			if (planet == mSun)
			{
				return true;
			}

			// when we're on a planet, only iterate and calculate children of the system of the 
			// currentPlanet; a tour has none and may visit any system, so all are calculated
			if (StateManager.currentPlanet == null || planet.system == StateManager.currentPlanet.system)
			{
				return true;
			}

			// or the destination planet (if it exists)
			if (StateManager.destinationPlanet != null && planet.system == StateManager.destinationPlanet.system)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Recursive walk from the Sun. The Sun is handled first, so its geocentric position is
		/// ready when each body turns geocentric into heliocentric coordinates. Children are only
		/// visited when isCalculatingSystem is true, and for childless bodies this method never
		/// sets that flag.
		/// </summary>
		private void updateRenderPositionsHierarchically(Planet planet, double jd)
		{
			planet.SolveOrbit(jd, sEarthOrbitVariables);

			planet.CalculateHeliocentricPositionFromGeocentric(mSun.positionGeocentric, sEarthOrbitVariables);
			
			updateBodyMetrics(planet, StateManager.isOnEarth);
			updateRenderPositionAndScale(planet, CameraRelativePosition(planet.positionHeliocentric, planet));
			
			if (planet.children.Count > 0)
			{
				planet.isCalculatingSystem = shouldCalculateSystemLogic(planet);
				planet.systemIsInFrustum = PlanetVisibility.IsSystemInFrustum(planet);

				// In sky view a narrow field of view (under 10°) with the system bounds in the
				// frustum also forces the system to be walked, so telescope-style zooms show moons
				// of other systems.
				if (!planet.isCalculatingSystem && StateManager.state == StateManager.AppState.SkyView && planet.systemIsInFrustum && cameraWrapper.verticalFOV < SYSTEM_DRAW_FOV_THRESHOLD)
				{
					planet.isCalculatingSystem = true;
				}
			}

			planet.isInFrustum = PlanetVisibility.IsPlanetInFrustum(planet);

			// Retained bodies are skipped here because Update adds them after the walk.
			if (!planet.isRetained)
			{
				if (planet == mSun)
				{
					mVisibilityManager.Add(planet);
				}
				// planet is inside the frustum
				else if (planet.isInFrustum)
				{
					mVisibilityManager.Add(planet);
				}
				else if (StateManager.currentPlanet != null && planet.system == StateManager.currentPlanet.system)
				{
					mVisibilityManager.Add(planet);
				}
				else if (StateManager.currentPlanet == mSun && planet.isPlanet)
				{
					mVisibilityManager.Add(planet);
				}
				else if (StateManager.destinationPlanet == planet)
				{
					mVisibilityManager.Add(planet);
				}
			}

			// Children are solved after their parent, so a parent's position is set before any
			// child uses it.
			if (planet.isCalculatingSystem)
			{
				foreach (Planet child in planet.children)
				{
					updateRenderPositionsHierarchically(child, jd);
				}
			}
		}

		/// <summary>
		/// Keeps the direction from the camera but swaps the true distance for SystemScaleManager's
		/// compressed render distance. At zero distance the direction stays zero, so the result is
		/// the zero vector.
		/// </summary>
		public static Vector3 CameraRelativePosition(Vector3Double positionHeliocentric, Planet planet)
		{
			CameraWrapper cameraWrapper = CameraWrapper.GetInstance();

			Vector3Double dir = positionHeliocentric - cameraWrapper.positionHeliocentric;
			double dist = dir.magnitude;
			
			if (dist > 0.0)
			{
				dir.Normalize();
			}
			
			double closeRenderDistance = SystemScaleManager.GetCloseRenderDistance(dist);
			// Only while flying from sky view to the Moon is the render distance held at
			// MINIMUM_VR_DISTANCE or more.
			if (StateManager.state == StateManager.AppState.Flying && planet == StateManager.destinationPlanet && StateManager.cachedState == StateManager.AppState.SkyView && planet.ename == Names.Moon)
			{
				closeRenderDistance = System.Math.Max(closeRenderDistance, GetInstance().MINIMUM_VR_DISTANCE);
			}
			dir *= closeRenderDistance;
				
			return (Vector3)dir;
		}

		private void Update() 
		{
			// Clearing resets every isVisible flag so VisibilityManager.Add can accept each body
			// again this frame.
			mVisibilityManager.Clear();
			PlanetVisibility.SetFrustumPlanes();
		
			double jd = TimeManager.JulianDate;
			double jdSinceJ2000 = TimeManager.JulianDaysSinceJ2000;
			
			sEarthOrbitVariables = mEarth.GetEarthOrbitVariables(jdSinceJ2000);
			sfEclipticAngle = (float)sEarthOrbitVariables.ecl;
			
			// The whole hierarchy is tilted about x by the ecliptic angle, so child transforms
			// inherit it.
			mEclipticRotation = Quaternion.Euler(sfEclipticAngle, 0.0f, 0.0f);
			transform.rotation = mEclipticRotation;
			
			mEarth.positionGeocentric = Vector3Double.zero;

			updateRenderPositionsHierarchically(mSun, jd);

			mLensFlareController.SetProperties(CameraRelativePosition(mSun.positionHeliocentric, mSun), mSun.bounds, mSun.isInFrustum);

			// Add retained planets to visible planets list (they will automatically be removed in the next frame)
			foreach (Planet planet in Planet.RetainedGameObjects)
			{
				mVisibilityManager.Add(planet);
			}
			
			// Must follow every Add this frame, since it compares this frame's list with the
			// previous one to remove stale labels.
			mVisibilityManager.Update();

			Planet closestToCursor = null;
			
			starRenderer.ClearPlanets();
			foreach (Planet planet in mVisibilityManager.visiblePlanets)
			{
				float brightness = 1.0f;

				// CanResolvePlanet stores the diameter fraction in shared static state that
				// PartiallyResolvedBrightness reads, so it must run first for the same body. With
				// the short-circuit below, a system not being calculated skips the call, but it is
				// then unresolved and brightness is not read.
				if (planet == mSun || planet.children.Count == 0)
				{
					planet.isResolved = PlanetVisibility.CanResolvePlanet(planet);
				}
				else
				{
					planet.isResolved = (planet.isCalculatingSystem && PlanetVisibility.CanResolvePlanet(planet));
				}
				
				if (planet.isResolved)
				{
					// The sprite fades as the mesh grows: a fraction of 0.015 gives 1 − (0.005 /
					// 0.01) = 0.5, and above 0.02 it gives 0.
					brightness = PlanetVisibility.PartiallyResolvedBrightness();
					
					// if needed, instantiate planet game object, otherwise ignore
					if (!planet.hasGameObject)
					{
						planet.GenerateGameObject(transform);
					}
				}
				else if (planet.hasGameObject && !planet.isRetained)
				{
					planet.DestroyGameObject();
				}

				Planet.FlushRetainList();

				float brightnessForLabel = starRenderer.AddPlanet(planet, brightness);

				// Adding 1 for bodies in the current system lifts their label value above
				// brightnessForLabelLimit.
				float forCurrentSystemBrightness = StateManager.currentPlanet != null && planet.system == StateManager.currentPlanet.system ? 1.0f : 0.0f;
				
				updateLabel(planet, brightnessForLabel + forCurrentSystemBrightness);

				if (planet.hasGameObject || planet.type == BodyTypes.Star)
				{
					float screenFraction = planet.screenFraction;

					if (planet.hasGameObject)
					{
						Vector3 sunDirection;
						if (planet.type == BodyTypes.Star)
						{
							sunDirection = Vector3.zero;
						}
						else
						{
							// The Sun sits at the heliocentric origin, so the negated, normalized
							// position points from the body toward the Sun.
							sunDirection = (Vector3)(-planet.positionHeliocentric.normalized);
						}
						planet.UpdateGameObject(jdSinceJ2000, transform, sunDirection, cameraWrapper, screenFraction);

						bool shouldRenderSurfaceDetails =
							PreferencesManager.GetBool(PreferenceNames.SurfaceDetailsEnabled) &&
							StateManager.state == StateManager.AppState.ExploringPlanet &&
							planet == StateManager.currentPlanet;
						if (shouldRenderSurfaceDetails && planet.hasSurfaceDetails)
						{
							planet.UpdateSurfaceDetailLabels(cameraWrapper.selectionRay);
						}
					}
					
					Vector3 planetCenter = planet.selectablePosition;
					
					Vector3 offset = (cameraWrapper.position - planetCenter).normalized;
					// Moves the bloom center toward the camera by one size unit, in front of the
					// body's surface.
					planetCenter += offset * planet.size.x;
					
					updateBloom(planet, planetCenter, planet.size.x, screenFraction);
				}
				
				float dotProductWithSelectionDirection = cameraWrapper.DotSelectionDirectionWithPosition(planet.selectablePosition);
				
				// Half the apparent diameter, so the cursor must fall on the body's disc to count
				// as a direct hit.
				float angleTolerance = (float)planet.apparentDiameter / 2.0f;

				// Seleceting the Earth while staying on Earth would be silly
				if (!(StateManager.isOnEarth && planet == StateManager.currentPlanet))
				{
					
					bool isWithinDot = SelectionManager.IsWithinDotThreshold(dotProductWithSelectionDirection, angleTolerance);
					bool isWithinScaledAngleTolerance = !isWithinDot &&
						SelectionManager.IsWithinDotThreshold(dotProductWithSelectionDirection);
				
					// Don't make stars clamp towards the center
					if (isWithinDot)
					{
						// Among direct hits the one nearest the camera wins.
						if (closestToCursor != null)
						{
							if(cameraWrapper.DistanceFromPlanetSquared(planet) < 
								cameraWrapper.DistanceFromPlanetSquared(closestToCursor))
							{
								closestToCursor = planet;
							}
						}
						else
						{
							closestToCursor = planet;
						}
					}
					else if (isWithinScaledAngleTolerance)
					{
						float hasGameObjectBrightness = planet.hasGameObject ? 1.0f : 0.0f;
						float isPlanetBrightness = planet.isPlanet ? 1.0f : 0.0f;

						// We stuck the hasRenderForSelection flag into the brightness in an attempt to give priority to planets with renders in the list of possible things
						// the front-most pixel could be.  
						float brightnessForSeleciton = 1.0f + brightnessForLabel + hasGameObjectBrightness + isPlanetBrightness;
						// Outside the disc but within the default threshold, the body is only a
						// candidate; the sum raises the priority of brighter bodies, bodies with a
						// mesh and planets.
						SelectionManager.AddSelectableObjectForConsideration(planet, dotProductWithSelectionDirection, brightnessForSeleciton);
					}
				}	
			}
			starRenderer.BuildPlanets();
			
			if (closestToCursor != null)
			{
				SelectionManager.SetSelectableObject(closestToCursor);
			}
		}

		/// <summary>
		/// Adds or reprioritizes a label. Priority is the brightness plus up to 1 for nearness: at
		/// a quarter of the Sun's systemRadius it adds 1 − 0.5 = 0.5, and from half the radius on
		/// it adds 0.
		/// </summary>
		private void updateLabel(Planet planet, float brightness)
		{
			// we don't want to remove the label that we are currently stationed on, so we'll skip that one
			bool validForLabel = true;
			
			if (StateManager.state == StateManager.AppState.SkyView && StateManager.currentPlanet == planet)
			{
				validForLabel = false;
			}
			
			if(!planet.isPlanet && brightness < brightnessForLabelLimit)
			{
				validForLabel = false;
			}
			
			if (StateManager.state == StateManager.AppState.ExploringPlanet && planet == StateManager.currentPlanet)
			{
				validForLabel = false;
			}

			if (validForLabel)
			{
				float labelPriority = brightness;

				double dist = planet.heliocentricDistanceFrom(cameraWrapper.positionHeliocentric);

				float extraBrightness = 1.0f - Mathf.Clamp01((float)(dist / mSun.systemRadius)*2f);
				labelPriority += extraBrightness;
			
				if (!LabelManager.HasLabel(planet))
				{
					LabelManager.AddLabel(planet, labelPriority, true);
				}
				else
				{
					LabelManager.SetLabelPriority(planet, labelPriority);
				}
			}
		}

		private void updateBloom(Planet planet, Vector3 worldPosition, float size, float screenPercentage)
		{
			// The Sun's bloom fades from white to black as its screen fraction goes from 0.02 to
			// about 0.12; at 0.07 it is half white.
			if (planet.type == BodyTypes.Star)
			{
				Color from = Color.white;
				float screenRange = screenPercentage - 0.02f;
				float interpolant = Mathf.Clamp01(screenRange / 0.099999994f);

				Color brightness = Color.Lerp(from, Color.black, interpolant);
				
				sunBlooms.AddBloom(worldPosition, size * 3.0f, brightness);
			}
			else if (planet.type != BodyTypes.Satellite)
			{
				Color from = planet.spriteColor * 0.25f;
				
				float factor = Mathf.Clamp01((screenPercentage - BLOOM_FADE_MIN) / (BLOOM_FADE_MAX - BLOOM_FADE_MIN));
				
				Color brightness = Color.Lerp(from, Color.black, factor);
				
				planetBlooms.AddBloom(worldPosition, size * 2.0f, brightness);
			}
		}

		/// <summary>
		/// Returns the visible body hit by the ray that is nearest the camera. With no hit it
		/// returns the body whose selectable position direction is closest to the ray direction, or
		/// null when nothing is visible.
		/// </summary>
		public SelectableObject FindClosestObjectToRay(Ray ray)
		{
			Planet closest = null;
			
			float distSqr = float.MaxValue;
			foreach (Planet planet in mVisibilityManager.visiblePlanets)
			{
				bool isHit = planet.RayHit(ray);
				if (isHit)
				{
					if (closest == null)
					{
						closest = planet;
						distSqr = (float)cameraWrapper.DistanceFromPlanetSquared(planet);
					}
					else
					{
						float otherDistSqr = (float)cameraWrapper.DistanceFromPlanetSquared(planet);
						if (otherDistSqr < distSqr)
						{
							closest = planet;
							distSqr = otherDistSqr;
						}
					}
				}
			}

			// The ray hasn't hit any planets so find the closest based on the direction vector cosine
			if(closest == null)
			{
				float cos = -1f;
				foreach (Planet planet in mVisibilityManager.visiblePlanets)
				{
					float otherCos = Vector3.Dot(ray.direction, planet.selectablePosition.normalized);
					if(otherCos > cos)
					{
						closest = planet;
						cos = otherCos;
					}
				}
			}
			
			return closest;
		}

		/// <summary>
		/// Converts through the float overload and back.
		/// </summary>
		public static Vector3Double RotateVectorByInverseEcliptic(Vector3Double v)
		{
			return (Vector3Double)RotateVectorByInverseEcliptic((Vector3)v);
		}
		public static Vector3 RotateVectorByInverseEcliptic(Vector3 v)
		{
			Quaternion inverse = Quaternion.Inverse(sInstance.mEclipticRotation);
			Vector3 rel = (inverse * v);
			return rel;
		}

		public static Vector3 RotateVectorByEcliptic(Vector3 v)
		{
			return (sInstance.mEclipticRotation * v);
		}

		public static float ecclipticAngle
		{
			get
			{
				return sfEclipticAngle;
			}
		}

		public static Quaternion ecclipticRotation
		{
			get
			{
				return sInstance.mEclipticRotation;
			}
		}

		/// <summary>
		/// Only clears the flag; passing false leaves it unchanged. Each Update recomputes
		/// isInFrustum, so the occlusion holds only until the next walk.
		/// </summary>
		public static void SetSunIsOccluded(bool occluded)
		{
			if (occluded)
			{
				sInstance.mSun.isInFrustum = false;
			}
		}
	}
}
