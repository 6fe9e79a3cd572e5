/*
 * Holds one sphere mesh that is built once and attached to many planet objects. Setup must run
 * first: it builds the QuadSphereMesh from a segment count that depends on the platform. Both
 * Assign overloads add a MeshFilter that points at that shared mesh and a MeshRenderer with
 * shadows, light probes and reflection probes turned off. One overload also sets a material and
 * returns the renderer's own instance of it.
 */
using UnityEngine;

public static class PlanetMesh
{
    /// <summary>
    /// Null until Setup runs. Every Assign call reads its mesh, so all planets share one mesh
    /// asset.
    /// </summary>
    private static QuadSphereMesh sQuadSphereMesh;

    private static int segmentsPerSide()
    {
        // Mobile builds use fewer segments per cube side (16 against 22), so the sphere there has
        // fewer vertices.
        int segments = Platform.isMobile ? 16 : 22;
        return segments;
    }

    public static void Setup()
	{
		Debug.Log("Building new QuadSphereMesh");
		bool flipMesh = true;
        sQuadSphereMesh = new QuadSphereMesh(1.0f, segmentsPerSide(), flipMesh);
    }

	/// <summary>
	/// AddComponent fails if the object already has a MeshFilter or MeshRenderer, so call this once
	/// per object.
	/// </summary>
	public static void Assign(GameObject gameObject, Material inMaterial, out Material assignedMaterial)
    {
        MeshFilter mesh_filter = gameObject.AddComponent<MeshFilter>();
        mesh_filter.mesh = sQuadSphereMesh.mesh;

        MeshRenderer mesh_renderer = gameObject.AddComponent<MeshRenderer>();
        // The chained assignment sets useLightProbes and receiveShadows both to false.
        mesh_renderer.receiveShadows = mesh_renderer.useLightProbes = false;
        mesh_renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        mesh_renderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;

        mesh_renderer.material = inMaterial;
        // Reading renderer.material gives this renderer its own copy of inMaterial. The caller
        // gets that copy, so later SetTexture or SetVector calls change only this object.
        assignedMaterial = mesh_renderer.material;
    }

	/// <summary>
	/// This overload sets no material; the caller assigns one through the returned renderer.
	/// </summary>
	public static MeshRenderer Assign(GameObject gameObject)
    {
        MeshFilter mesh_filter = gameObject.AddComponent<MeshFilter>();
        mesh_filter.mesh = sQuadSphereMesh.mesh;

        MeshRenderer mesh_renderer = gameObject.AddComponent<MeshRenderer>();
        mesh_renderer.receiveShadows = mesh_renderer.useLightProbes = false;
        mesh_renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        mesh_renderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;

		return mesh_renderer;
    }

}
