/*
 * Adds a flat ring mesh to a planet and keeps the ring and planet shaders in step. The constructor
 * sizes the ring from the body's ring radii in the planet's local units and parents it to the
 * planet so it follows position, spin and scale. Update runs the base update first, then writes
 * the light direction and planet radius to the ring material and the ring plane and radii to the
 * planet material.
 */
using UnityEngine;

namespace Planets
{
	public class RingedPlanetRenderable : PlanetRenderable
	{
		private const int RING_SEGMENTS = 128;

		private GameObject mRingGameObject;
		private Material mRingMaterial;

		public RingedPlanetRenderable(Planet.InstanceData instanceData, Transform ecliptic, bool enableCollider) : base (instanceData, ecliptic, enableCollider)
		{
			
			mRingGameObject = new GameObject(mInstanceData.name + " Rings");


			// Ring radii are first measured from the planet surface rather than its centre.
			float innerRadius = mInstanceData.ring.innerRadiusInKm - mInstanceData.radiusKM.x;
			
            float outerRadius = mInstanceData.ring.outerRadiusInKm - mInstanceData.radiusKM.x;

			float rMajor = 0.5f;
			float rMinorInner = rMajor + (innerRadius / mInstanceData.radiusKM.x) * 0.5f;
			// Surface distances become local units where the planet radius is 0.5. With a 60000 km
			// planet and rings from 90000 to 120000 km, rMinorInner = 0.5 + 0.5 × 0.5 = 0.75 and
			// rMinorOuter = 0.5 + 1 × 0.5 = 1.0.
			float rMinorOuter = rMajor + (outerRadius / mInstanceData.radiusKM.x) * 0.5f;
			
			RingMesh ringMesh = new RingMesh(rMinorInner, rMinorOuter, RING_SEGMENTS, false);

            MeshFilter meshFilter = mRingGameObject.AddComponent<MeshFilter>();
            meshFilter.mesh = ringMesh.mesh;

            MeshRenderer meshRenderer = mRingGameObject.AddComponent<MeshRenderer>();
            meshRenderer.useLightProbes = meshRenderer.receiveShadows = false;
            meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            meshRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;

            // The shared material is assigned, so uniform writes in Update change the ring
            // material asset itself.
            meshRenderer.sharedMaterial = mRingMaterial = Resources.Load("Materials/Planets/" + mInstanceData.name + "Rings", typeof(Material)) as Material;

            // As a child of the planet, the ring inherits the planet's scale, so its local radii
            // stay proportional to the planet's size.
            mRingGameObject.transform.parent = mGameObject.transform;
        }

		public override void Update(double jd, Bounds bounds, Transform ecclipticTransform, Vector3 sunLightDirection, CameraWrapper cameraWrapper, float screenPercentage, Vector3Double parentDelta, Planet planet)
        {
			// The base runs first so mPlanetMaterial already points at the loaded material before
			// the ring uniforms go onto it.
			base.Update(jd, bounds, ecclipticTransform, sunLightDirection, cameraWrapper, screenPercentage, parentDelta, planet);

            // Unlike the base class, this writes sunLightDirection as passed, without the ecliptic
            // transform.
            mRingMaterial.SetVector("lightDirection", new Vector4(sunLightDirection.x, sunLightDirection.y, sunLightDirection.z));

            float planetRadius = planet.size.x * 0.5f;
            // The planet radius is half the body's x size, squared, for the ring shader.
            mRingMaterial.SetFloat("planetRadius2", planetRadius * planetRadius);

            //This is a bit hacky to do here, but should be fine.
            if (mPlanetMaterial != null)
            {
                // The ring plane normal is the planet's local up axis, so the ring plane turns
                // with the planet's axial orientation.
                Vector3 ringPlaneNormal = mGameObject.transform.up;
                mPlanetMaterial.SetVector("ringPlaneNormal", new Vector4(ringPlaneNormal.x, ringPlaneNormal.y, ringPlaneNormal.z));

                // The planet shader's ring edges use fixed multiples of the diameter rather than
                // the ring radii from the instance data.
                var innerRadius2 = (planet.size.x * 1.1611f) / 2;
                innerRadius2 *= innerRadius2;

                var outerRadius = (planet.size.x * 2.3258f) / 2;
                var outerRadius2 = outerRadius * outerRadius;

                var inverseRingWidth2 = 1f / (outerRadius2 - innerRadius2);

                mPlanetMaterial.SetFloat("innerRadius2", innerRadius2);
                mPlanetMaterial.SetFloat("inverseRingWidth2", inverseRingWidth2);
            }
		}
	}
}
