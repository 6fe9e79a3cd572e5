/*
 * Draws a planet's atmosphere shell and keeps its material uniforms current. Setup attaches the
 * shared sphere mesh and loads a per-planet material. SetProperties is then called each frame to
 * convert the sun and camera positions into this object's local space and write them, with derived
 * values, into that material. Update hides the shell while the app is in sky view.
 */
using UnityEngine;

public class AtmosphereRenderable : MonoBehaviour
{
	public Transform sunTransform;
    public float      sunGlowSize = -0.999f;
    private MeshRenderer mMeshRenderer;
    private Vector3   mvPlanetDimensions;

    public Vector3 planetDimensions
    {
        set
        {
            mvPlanetDimensions = value;
        }
    }

	void Start ()
	{
	}

    void Update()
    {
        // mMeshRenderer stays null until Setup runs, so before that the visibility toggle does
        // nothing.
        if (mMeshRenderer != null)
            mMeshRenderer.enabled = StateManager.state != StateManager.AppState.SkyView;
    }

    public void Setup(string planetName)
    {
        // Assign reads the mesh built by PlanetMesh.Setup, so that must run before this.
        mMeshRenderer = PlanetMesh.Assign(this.gameObject);
        mMeshRenderer.sharedMaterial = Resources.Load<Material>("Materials/Planets/" + planetName + "Atmosphere");
    }

    public void SetProperties(Vector3 sunPositionWorld, Vector3 camPositionWorld, float planetRadiusKM)
    {
        // Setup must have run, because mMeshRenderer is only assigned there. This is the shared
        // material, so every writer of this asset sees the same uniforms.
        Material mat = mMeshRenderer.sharedMaterial;

        float fAtmosphereG = mat.GetFloat("atmosphereG");
        // The sun position is pushed out 20 times further before being made local. Callers pass a
        // direction, or a direction times 10, so the result is a far-away point along the sun
        // direction.
        Vector3 sunPosLocal = this.transform.InverseTransformPoint(sunPositionWorld * 20f);
        mat.SetVector("lightPosition", new Vector4(sunPosLocal.x, sunPosLocal.y, sunPosLocal.z));
        // The shader gets G squared, derived from the atmosphereG the material already holds, so
        // it does not have to square it per pixel.
        mat.SetFloat("atmosphereG2", fAtmosphereG * fAtmosphereG);
        Vector3 camPositionLocal = this.transform.InverseTransformPoint(camPositionWorld);
        mat.SetVector("cameraPosition", new Vector4(camPositionLocal.x, camPositionLocal.y, camPositionLocal.z));

        float atmoHeight = mat.GetFloat("atmosphereHeightKM");
        // This is the atmosphere's outer radius as a fraction of the planet radius, halved. For
        // example, a 6356.8 km planet with a 100 km atmosphere gives 6456.8 / 6356.8 / 2 ≈ 0.508,
        // and a zero height gives exactly 0.5.
        float atmoRadius = (planetRadiusKM + atmoHeight) / planetRadiusKM / 2f;
        mat.SetFloat("atmosphereRadius", atmoRadius);
    }

}
