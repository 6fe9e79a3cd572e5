/*
 * Adds a static, colored ring around a star's sphere. The ring mesh is built once and shared by
 * all instances. Start attaches it with shadows and probes turned off and a material loaded from
 * resources. Update does nothing.
 */
using UnityEngine;

namespace Planets
{
	public class StellarAtmosphere : MonoBehaviour
	{
		public StellarAtmosphere()
		{
		}

        /// <summary>
        /// Static, so every star shares one ring mesh built by the first Start.
        /// </summary>
        private static RingMesh sRingMesh = null;

        private void Start()
        {
            if (sRingMesh == null)
            {
                // The radii 0.495 to 0.590 straddle the 0.5 local radius of the star sphere. The
                // ring has 64 segments over a full 360°, colored between the two given colors.
                sRingMesh = new RingMesh(0.495f, 0.590f, 64, false, new Color(1f, 1f, 0.7f), new Color(1f, 0.1f, 0f), 0f, 360f, false);
            }

            MeshFilter meshFilter = gameObject.AddComponent<MeshFilter>() as MeshFilter;
			meshFilter.mesh = sRingMesh.mesh;

			MeshRenderer meshRenderer = gameObject.AddComponent<MeshRenderer>() as MeshRenderer;
            meshRenderer.receiveShadows = meshRenderer.useLightProbes = false;
            meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            meshRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;

            // Assigning .material gives each instance its own copy of the shared material.
            meshRenderer.material = (UnityEngine.Resources.Load("Materials/Planets/StellarAtmosphere", typeof(Material)) as Material);
		}

		private void Update()
		{
			
		}
	}
}
