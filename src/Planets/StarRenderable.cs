/*
 * Extends the base planet renderable for a star. The constructor adds a solar prominences child
 * and, under it, a stellar atmosphere ring turned 90° about X. After the base update, Update
 * creates a corona child when the star covers more than 2% of the screen. It passes the screen
 * share to the corona every frame and destroys the corona when the star gets smaller.
 */
using System;
using UnityEngine;

namespace Planets
{
	public class StarRenderable : PlanetRenderable
	{
		private GameObject mStarCoronaGameObject;
		private SunCorona mSunCorona;

		public StarRenderable(Planet.InstanceData instanceData, Transform ecliptic, bool enableCollider) : base(instanceData, ecliptic, enableCollider)
		{
			Debug.Log("Building Star Renderable");
            // The prominences and atmosphere build their meshes in their own Start, on the first
            // frame they are active.
            GameObject solarProminenceGameObject = new GameObject(mInstanceData.name + " Solar Prominences");
			solarProminenceGameObject.AddComponent<SolarProminences>();
			solarProminenceGameObject.transform.parent = mGameObject.transform;


            GameObject stellarAtmosphereGameObject = new GameObject(mInstanceData.name + " Stellar Atmosphere");
            stellarAtmosphereGameObject.AddComponent<StellarAtmosphere>();
            stellarAtmosphereGameObject.transform.parent = solarProminenceGameObject.transform;
            // Turns the atmosphere ring 90° about X relative to the prominences object.
            stellarAtmosphereGameObject.transform.Rotate(90, 0, 0);
		}

		public override void Update(double jd, Bounds bounds, Transform ecclipticTransform, Vector3 sunLightDirection, CameraWrapper cameraWrapper, float screenPercentage, Vector3Double parentDelta, Planet planet)
		{
			base.Update(jd, bounds, ecclipticTransform, sunLightDirection, cameraWrapper, screenPercentage, parentDelta, planet);
            //THis is a "size" check instead of a distance pref/gpu check.
            if (screenPercentage > 0.02f)
		    {
                // The corona is created lazily, the first time the star is large enough.
                if (mStarCoronaGameObject == null)
                {
                    mStarCoronaGameObject = new GameObject("Sun Corona");
                    mStarCoronaGameObject.transform.parent = mGameObject.transform;
                    mStarCoronaGameObject.transform.localPosition = Vector3.zero;
                    mStarCoronaGameObject.transform.localRotation = Quaternion.identity;
                    // The corona sits at the star's centre in its frame, so it inherits the star's
                    // position, rotation and scale.
                    mStarCoronaGameObject.transform.localScale = Vector3.one;
                    mSunCorona = mStarCoronaGameObject.AddComponent<SunCorona>();
                }
                // Sends the screen share every frame; SunCorona derives its opacity and size from
                // it.
                mSunCorona.UpdateParticles(screenPercentage, planet.size.x);
		    }
		    else if (mStarCoronaGameObject != null)
		    {
                // Object.Destroy takes effect at the end of the frame. After that, Unity's null
                // check on mStarCoronaGameObject reports null, so the corona is rebuilt when the
                // star grows again.
                UnityEngine.Object.Destroy(mStarCoronaGameObject);
                mSunCorona = null;
		    }
		}
	}
}
