/*
 * Builds and updates the scene object for one solar-system body from its instance data. The
 * constructor picks an irregular-body prefab, a generic material, or a streamed material with a
 * provisional texture shown until loading ends. It then adds a kinematic rigidbody, a sphere
 * collider, an axial orientor and an optional atmosphere child. Each frame the owner calls Update,
 * which swaps in the loaded material, places and scales the object from bounds, and sets the
 * shader uniforms named by the body's MaterialProperties flags. It also toggles the collider and
 * Earth's visibility by app state. Subclasses add rings or star effects on top of this Update.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Planets
{
    public class PlanetRenderable
	{
        /// <summary>
        /// Created in the constructor and set to null by Destroy, so no member may be used after
        /// Destroy.
        /// </summary>
        protected GameObject      mGameObject;
		protected Material		  mPlanetMaterial;
        private AtmosphereRenderable mAtmosphereRenderable;
        protected Planet.InstanceData  mInstanceData;
        private MaterialLoader    mMaterialLoader;
		private Collider		  mCollider;

		private const float   	  SHADER_ANIMATION_SPEED = 0.1f;
		private const string      PLANET_PROVISIONAL_TEXTURE_PATH  = "Textures/PlanetTextures/Provisional/";
		protected const string    PLANET_PREFAB_PATH = "Prefabs/Planets/";

        private const float CLOUD_OPACITY_MIN = 0.30f;
        private const float CLOUD_OPACITY_MAX = 0.90f;

        /// <summary>
        /// Loaded once by the static constructor and shared as the placeholder for every streamed
        /// planet.
        /// </summary>
        private static Material   sProvisionalMaterial;

		public PlanetRenderable(Planet.InstanceData instanceData, Transform ecliptic, bool enableCollider)
		{
			mInstanceData = instanceData;
            if (mInstanceData.isIrregular)
            {
                // Irregular bodies come from a prefab named after the body. renderer.material
                // gives this object its own material copy.
                mGameObject = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(PLANET_PREFAB_PATH + mInstanceData.name, typeof(GameObject))) as GameObject;
				MeshRenderer meshRenderer = mGameObject.GetComponent<MeshRenderer>();
				mPlanetMaterial = meshRenderer.material;
		
			}
            else
            {
                mGameObject = new GameObject(mInstanceData.name);
				// Bodies with no material flags get the generic material on the generic mesh.
				if (mInstanceData.materialProperties == MaterialProperties.None)
				{
					PlanetGenericMesh.Assign(mGameObject, UnityEngine.Resources.Load("Materials/Planets/GenericPlanet", typeof(Material)) as Material, out mPlanetMaterial);
				}
				else
				{
					// Moons use a mipmap bias of 1 and other bodies use 2.
					int mipmapBias = mInstanceData.type == BodyTypes.Moon ? 1 : 2;
					mMaterialLoader = mGameObject.AddComponent<MaterialLoader>();
					// Earth adds a negative bias on two textures, so its surface samples sharper
					// mip levels.
					if (mInstanceData.eName == Names.Earth)
					{
						mMaterialLoader.AddMipmapBias("diffuseTexture", -0.4f);
						mMaterialLoader.AddMipmapBias("additionalTexture", -0.4f);
					}
					// Update later takes the renderer's shared material once the loader reports
					// isLoaded and then removes the loader.
					mMaterialLoader.LoadMaterial("Materials/Planets/" + mInstanceData.name, mipmapBias);

					PlanetMesh.Assign(mGameObject, sProvisionalMaterial, out mPlanetMaterial);
					string textureName = PLANET_PROVISIONAL_TEXTURE_PATH + mInstanceData.name + "_provisional";
					Texture provisionalTexture = UnityEngine.Resources.Load(textureName, typeof(Texture)) as Texture;
					// Until then, this object's copy of the provisional material shows a per-body
					// low-detail texture.
					mPlanetMaterial.SetTexture("diffuseTexture", provisionalTexture);
				}
            }


            if (ecliptic != null)
			{
                mGameObject.transform.parent = ecliptic;
			}

			// The kinematic, gravity-free rigidbody keeps physics from moving the body, while the
			// collider can still be hit by raycasts.
			Rigidbody rigidBody = mGameObject.AddComponent<Rigidbody>();
			rigidBody.isKinematic = true;
            rigidBody.useGravity = false;

			mCollider = mGameObject.AddComponent<SphereCollider>();
			// This initial state lasts only until the first Update, which sets enabled from the
			// app state every frame.
			mCollider.enabled = enableCollider;

    		AxialOrientor axialOrientor = mGameObject.AddComponent<AxialOrientor>();
            axialOrientor.axialOrientation = mInstanceData.axialOrientation;
            axialOrientor.siderealRotationPeriod = mInstanceData.siderealRotationPeriod;

	        if (mInstanceData.hasAtmosphere)
	        {
				GameObject atmosphereEmpty = new GameObject(mInstanceData.name + "Atmosphere");
	            atmosphereEmpty.transform.parent = mGameObject.transform;
				mAtmosphereRenderable = atmosphereEmpty.AddComponent<AtmosphereRenderable>();
				mAtmosphereRenderable.Setup(mInstanceData.name);
			}
		}

		/// <summary>
		/// Runs once, before the first instance is built, so sProvisionalMaterial is ready for the
		/// constructor.
		/// </summary>
		static PlanetRenderable()
		{
			sProvisionalMaterial = UnityEngine.Resources.Load("Materials/Planets/ProvisionalMaterial", typeof(Material)) as Material;
		}

        public GameObject gameObject
        {
            get
            {
                return mGameObject;
            }
        }

		public virtual void Update(double jd, Bounds bounds, Transform ecclipticTransform, Vector3 sunLightDirection, CameraWrapper cameraWrapper, float screenPercentage, Vector3Double parentDelta, Planet planet)
		{
            // Once loading ends, the loaded material replaces the provisional copy for all later
            // uniform writes. The loader is then destroyed, so this branch runs only once.
            if (mMaterialLoader != null && mMaterialLoader.isLoaded)
            {
                MeshRenderer meshRenderer = mGameObject.GetComponent<MeshRenderer>();
                mPlanetMaterial = meshRenderer.sharedMaterial;
                UnityEngine.Object.Destroy(mGameObject.GetComponent<MaterialLoader>());
                mMaterialLoader = null;
            }

            mGameObject.transform.position = bounds.center;
            // The scale is the bounds size, so the unit mesh is stretched to the body's diameter
            // on each axis.
            mGameObject.transform.localScale = bounds.size;

            AxialOrientor axialOrientor = mGameObject.GetComponent<AxialOrientor>();
            axialOrientor.JulianDate = jd;

            Vector3 lightDirectionLocal = Vector3.zero;
            if (mPlanetMaterial != null)
            {
                // Each uniform is written only when the body's flags include it, so shaders
                // without that uniform are never given it.
                if (shaderHasFlag(MaterialProperties.LightDirection))
                {
                    // Converts the sun light direction through the ecliptic transform into world
                    // space.
                    lightDirectionLocal = ecclipticTransform.TransformDirection(sunLightDirection);
                    mPlanetMaterial.SetVector("lightDirection", new Vector4(lightDirectionLocal.x, lightDirectionLocal.y, lightDirectionLocal.z));
                }
                if (shaderHasFlag(MaterialProperties.CameraDirection))
                {
                    Vector3 cameraDirection = cameraWrapper.position - mGameObject.transform.position;
                    Vector3 cameraDirectionLocal = cameraDirection.normalized;
                    mPlanetMaterial.SetVector("cameraDirection", new Vector4(cameraDirectionLocal.x, cameraDirectionLocal.y, cameraDirectionLocal.z));
                }
                if (shaderHasFlag(MaterialProperties.CloudOpacity))
                {
                    double distance = planet.heliocentricDistanceFrom(cameraWrapper.positionHeliocentric);
                    var minDistance = FlyToPositionEvaluator.GetCameraDistanceForPlanet(planet);
                    var maxDistance = FlyToPositionEvaluator.GetCameraDistanceForSystem(planet);
                    // Distance is mapped from the planet's fly-to distance to the system's fly-to
                    // distance onto 0.30–0.90. At the planet distance clouds are 30% opaque, and
                    // at the system distance 90%.
                    float cloudOpacity = (float) MathHelper.Remap(distance, minDistance, maxDistance, CLOUD_OPACITY_MIN, CLOUD_OPACITY_MAX);
                    
                    mPlanetMaterial.SetFloat("cloudOpacity", cloudOpacity);
                }
            }

			if (mAtmosphereRenderable != null)
			{
                // Recomputed here because lightDirectionLocal stays zero when the LightDirection
                // flag is off.
                lightDirectionLocal = ecclipticTransform.TransformDirection(sunLightDirection);
                mAtmosphereRenderable.SetProperties(lightDirectionLocal, cameraWrapper.position, planet.radiusKM.x);
			}

            // The collider of the planet the user is on in sky view is turned off; all others stay
            // on.
            mCollider.enabled = !(StateManager.state == StateManager.AppState.SkyView && StateManager.currentPlanet == planet);

            if (StateManager.currentPlanet == planet && !StateManager.isOnEarth)
            {
                // Passes the planet centre in viewport coordinates, with half the screen
                // percentage as the circle size.
                UserInterface.LabelManager.SetPlanetCollisionCircle(cameraWrapper.WorldToViewportPoint(mGameObject.transform.position), screenPercentage / 2f);
            }
    
            // Earth is hidden in sky view and shown in every other state.
            if (mInstanceData.eName == Names.Earth)
            {
                if (StateManager.state == StateManager.AppState.SkyView)
                {
                    mGameObject.SetActive(false);
                }
                else
                {
                    mGameObject.SetActive(true);
                }
            }
		}

		/// <summary>
		/// Returns true only if the nearest collider along the ray is this body's. The out value is
		/// the hit point in this object's local space, not a true surface normal.
		/// </summary>
		public bool RayCastSurface(Ray ray, out Vector3 normal)
		{
			RaycastHit hit;

			if (Physics.Raycast(ray, out hit) && hit.collider == mCollider)
			{
				// In local space the unit sphere's surface point also serves as its direction from
				// the centre, which GetSurfaceVectors relies on.
				normal = mGameObject.transform.InverseTransformPoint(hit.point);
				return true;
			}

		    normal = Vector3.zero;
		    return false;
		}

		public void GetSurfaceVectors(Vector3 normal, out Vector3 worldPosition, out Vector3 worldNormal)
		{
			worldPosition = mGameObject.transform.TransformPoint(normal);
			// TransformVector applies scale, so the returned normal is not unit length unless the
			// scale is 1.
			worldNormal = mGameObject.transform.TransformVector(normal);
		}

        public void Destroy()
        {
            UnityEngine.Object.Destroy(mGameObject);
            mGameObject = null;
            mPlanetMaterial = null;
        }

        private bool shaderHasFlag(MaterialProperties flag)
        {
            // True only when every bit of flag is set in the body's properties.
            return ((mInstanceData.materialProperties & flag) == flag);
        }

        public AudioSource AddAudioSource()
        {
            var audioSource = mGameObject.AddComponent<AudioSource>();
            // A spatial blend of 1 makes the audio fully 3D, placed at the body's position.
            audioSource.spatialBlend = 1f;
            return audioSource;
        }
    }
}
