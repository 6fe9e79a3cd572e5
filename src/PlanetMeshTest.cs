/*
 * Test scene component that spins a planet sphere and feeds its shader the light direction, the
 * camera direction and, optionally, ring parameters. It also drives an attached atmosphere. Start
 * builds the shared mesh before assigning it, and Update writes the uniforms every frame.
 */
using System;
using UnityEngine;

public class PlanetMeshTest : MonoBehaviour
{

	public Material material;
	public Transform light;
	public Transform camera;
	public float rotationSpeed = 0.04f;

    public float   planetSize = 1f;
    public bool    isRingedPlanet = true;
    public AtmosphereRenderable atmosphereRenderable;

	void Start ()
	{
        // Setup must come before Assign, which reads the mesh Setup builds.
        PlanetMesh.Setup();
        PlanetMesh.Assign(this.gameObject);

        MeshRenderer meshRenderer = this.GetComponent<MeshRenderer>();
        // Uses the inspector material as the shared material, so the SetVector calls in Update act
        // on the material this renderer draws with.
        meshRenderer.sharedMaterial = material;

        atmosphereRenderable.Setup("Earth");
	}

	// Update is called once per frame
	void Update ()
	{
        // Rotates by rotationSpeed degrees around local Y every frame. The speed therefore depends
        // on frame rate.
        this.transform.Rotate(0f, rotationSpeed, 0f);

		// A light's forward axis points where it shines, so its negation points toward the light.
		Vector3 lightDirection = -light.forward;
        material.SetVector("lightDirection", new Vector4(lightDirection.x, lightDirection.y, lightDirection.z));

		Vector3 cameraDirection = camera.transform.position - this.transform.position;
		cameraDirection.Normalize();
        material.SetVector("cameraDirection", new Vector4(cameraDirection.x, cameraDirection.y, cameraDirection.z));


        if (isRingedPlanet)
        {
            Vector3 ringPlaneNormal = this.transform.up;
            material.SetVector("ringPlaneNormal", new Vector4(ringPlaneNormal.x, ringPlaneNormal.y, ringPlaneNormal.z));

            // The ring's inner and outer edges are fixed multiples of the planet diameter. For
            // planetSize 1: inner (0.58055)² ≈ 0.337, outer (1.1629)² ≈ 1.352, so
            // inverseRingWidth2 ≈ 1 / 1.015 ≈ 0.985.
            var innerRadius2 = (planetSize * 1.1611f) / 2;
            innerRadius2 *= innerRadius2;

            var outerRadius = (planetSize * 2.3258f) / 2;
            var outerRadius2 = outerRadius * outerRadius;

            var inverseRingWidth2 = 1f / (outerRadius2 - innerRadius2);

            material.SetFloat("innerRadius2", innerRadius2);
            material.SetFloat("inverseRingWidth2", inverseRingWidth2);
        }

        if (atmosphereRenderable != null)
        {
            float earthRadiusKM = 6356.8f;
            // The light direction scaled by 10 stands in for the sun position. SetProperties
            // scales it by a further 20.
            atmosphereRenderable.SetProperties(lightDirection * 10f, camera.position, earthRadiusKM);
        }
	}
}
