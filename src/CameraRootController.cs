using UnityEngine;

/// <summary>
/// Rotates the camera root. It points the sky view from the planet's surface, eases toward a level
/// heading while leaving Earth in VR, and otherwise resets the rotation when the state changes.
/// </summary>
public class CameraRootController : MonoBehaviour {

	private const float START_ANGLE_OFFSET = 14f;

	public CameraWrapper cameraWrapper;

	Vector2 mvRotation;

	StateManager.AppState mStateCache;

	Quaternion mqRotationFrom;
	Quaternion mqRotationFinal;
	bool mbFinalRotationSet;
	bool mbInitialRotationSet;
	float mfRotationStartTime;
	float mfAnimationPhase;

	bool mbNeedsLateInitialisation;

	public Vector2 rotation
	{
		get {
			return mvRotation;
		}
	}

	public float animationPhase
	{
		get {
			return mfAnimationPhase;
		}
	}

	// Use this for initialization
	void Start () 
	{
		mbNeedsLateInitialisation = false;

		mStateCache = StateManager.AppState.NoState;
		mvRotation = Vector2.zero;
		mbInitialRotationSet = false;
		mbFinalRotationSet = false;
		mfAnimationPhase = 0;
	}

	// Update is called once per frame
	void Update () {

		// The flag is never set to true in this file. When it is true, one frame is skipped before
		// the state logic runs.
		if (mbNeedsLateInitialisation)
		{
			mbNeedsLateInitialisation = false;
			return;
		}

		if (StateManager.state == StateManager.AppState.SkyView)
		{
			// Point camera towards a point on the planet and place camera on the planet surface

			rotateCameraToPointOnPlanet(StateManager.currentPlanet);
			placeCameraOnPlanetSurface(StateManager.currentPlanet);
		}
		else if (Platform.isVR)
		{
			if (StateManager.isLeavingEarth)
			{
				// Takes the starting pose only on the frame the state changes, keeping the current
				// yaw but removing pitch and roll.
				if (StateManager.state != mStateCache)
				{
					// Starting up to leave Earth
					mqRotationFrom = transform.localRotation;
					mfRotationStartTime = Time.time;

					float yaw = mqRotationFrom.eulerAngles.y;
					mqRotationFinal = Quaternion.Euler(0, yaw, 0);
					mbFinalRotationSet = true;
				}

				// Animate the camera root towards facing straight ahead at the reference planet
				float deltaTime = Mathf.Clamp01((Time.time - mfRotationStartTime) / FlyToController.flightTime);
				mfAnimationPhase = Interpolation.Cosine(0f, 1f, deltaTime);
				transform.localRotation = Quaternion.Slerp(mqRotationFrom, mqRotationFinal, mfAnimationPhase);
			}
			else if (StateManager.state != mStateCache)
			{
				// Not leaving earth, so just turn off all the settings detailing how to animate the root
				mfAnimationPhase = 0f;
				resetRotation();
			}
		}
		else if (StateManager.state != mStateCache)
		{
			resetRotation();
		}

		// Cached after handling, so state-change branches run once per transition.
		mStateCache = StateManager.state;
	}

	void resetRotation()
	{
		if (Platform.isVR)
		{
			// After a departure animation, the final heading is kept. The initial facing is
			// applied only once, 14 degrees of yaw past the anchor's orbit.
			if (mbFinalRotationSet)
			{
				// We should reset based on the final rotation set after animating
				Debug.Log("Resetting rotation. FinalRotationSet");
				transform.localRotation = mqRotationFinal;
				
				Vector3 rotation = mqRotationFinal.eulerAngles;
				mvRotation.Set(rotation.y, rotation.x);
			}
			else if (!mbInitialRotationSet)
			{
				Debug.Log("Resetting rotation. Initial rotation is Not Set");
				// We should position on the initial rotation, which is the point in the distance the camera starts facing

				Vector2 rotationAround = cameraWrapper.anchorController.rotationAround;
				rotationAround.x += START_ANGLE_OFFSET;
				transform.localRotation = Quaternion.Euler(rotationAround.y, rotationAround.x, 0f);
				
				mvRotation = rotationAround;
				mbInitialRotationSet = true;
			}
			else
			{
				Debug.Log("Resetting rotation. Not doing anything");
				// All the data we need has been captured, so do nothing
			}
		}
		else
		{
			Debug.Log("Resetting rotation for NON-VR");
			mvRotation.Set(0, 0);
			transform.localRotation = Quaternion.identity;
		}
	}

	void rotateCameraToPointOnPlanet(Planets.Planet planet)
	{
		// Set the rotation so it points at the stars without any animation
		
		if (planet.ename == Planets.Names.Earth)
		{
			// show the correct part of the sky. check lat/long
			GeoCoords gc = LocationManager.Geocoords;
			double gst = Coordinates.JulianDateToGreenSiderealTime(TimeManager.JulianDate);

			double alt;
			double az;
			// Observer latitude and longitude plus Greenwich sidereal time give the sky direction.
			// Both angles are negated to turn them into camera rotation.
			Coordinates.AltAz2RaDec(gc.Latitude, gc.Longitude, gst, 0.0, 0.0, out alt, out az);

			mvRotation.Set((float)-az, (float)-alt);
			transform.localRotation = Quaternion.Euler(mvRotation.x, mvRotation.y, 0);
		}
		else
		{
			// We've traveled here so follow the initial direction
			resetRotation();
		}
	}

	void placeCameraOnPlanetSurface(Planets.Planet planet)
	{
		cameraWrapper.positionHeliocentric = planet.positionHeliocentric;

		// Converts the radius from kilometres into the heliocentric position units.
		double radius_x = planet.radiusKM.x * UnitConversions.KM_TO_AU;
		double radius_y = planet.radiusKM.y * UnitConversions.KM_TO_AU;

		Vector2Double offset;
		if (planet.ename == Planets.Names.Earth)
		{
			// Latitude in degrees is converted to radians. The offset's magnitude gives the
			// surface distance on the ellipse at that latitude, and other bodies use the
			// equatorial radius.
			offset = new Vector2Double(	System.Math.Cos(LocationManager.Geocoords.Latitude * 0.017453292519943295) * radius_x, 
				System.Math.Sin(LocationManager.Geocoords.Latitude * 0.017453292519943295) * radius_y);
		}
		else
		{
			offset = new Vector2Double(	System.Math.Cos(0.0) * radius_x, 
				System.Math.Sin(0.0) * radius_y);
		}

		Vector3Double vector;
		if (planet.ename == Planets.Names.Earth)
		{
			// On Earth the offset follows the root's current rotation, so the camera stands under
			// the sky it faces. Other bodies use a fixed +z offset.
			vector = (Vector3Double)transform.TransformVector(new Vector3(0, 0, (float)offset.magnitude));
		}
		else
		{
			vector = new Vector3Double(0, 0, offset.magnitude);
		}

		cameraWrapper.positionHeliocentric = cameraWrapper.positionHeliocentric + vector;	
	}
}
