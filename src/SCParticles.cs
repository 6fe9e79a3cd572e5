/*
 * Base behaviour that draws a set of particles as a single mesh of quads. A subclass sizes the
 * array through particleCount, fills it with SetParticle and calls BuildParticleMesh. Start has to
 * run first because it creates the mesh, and AssignMaterial passes that mesh and a material to the
 * game object. The four corners of each quad share the particle's centre, and rotation, size and
 * corner direction are packed into the tangent channel, so the material's shader has to spread the
 * corners apart. LateUpdate sends the camera's aspect ratio to the material every frame.
 */
using UnityEngine;

public class SCParticles : MonoBehaviour {

		/// <summary>
		/// Two triangles per quad, using corners in quadDirections order: top-left, top-right,
		/// bottom-left, then top-right, bottom-right, bottom-left.
		/// </summary>
		private static int[] indexOffsets = new int[]{ 0, 1, 3, 1, 2, 3 };
		private static Vector2[] quadDirections = new Vector2[]{new Vector2(-1f, 1f), new Vector2(1f, 1f), new Vector2(1f, -1f), new Vector2(-1f, -1f)};

		private SCParticle[] maParticles;
		private Mesh mMesh;
		private Material mMaterial;

		protected SCParticle[] particles {
				get{ return maParticles; }
		}

		protected int particleCount {
				set {
						// Replaces the whole array, so every particle goes back to its default
						// zero value.
						maParticles = new SCParticle[value];
				}
		}

		protected virtual void Start() {
				mMesh = new Mesh ();
		}

		protected virtual void Update() {

		}

		protected void SetParticle(int index, SCParticle particle) {
				maParticles [index] = particle;
		}

		protected void BuildParticleMesh() {

				// Clearing first stops the old triangles from pointing past a shorter vertex
				// array.
				mMesh.Clear ();

				int lVertCount = maParticles.Length * 4;
				Vector3[] laVertices = new Vector3[lVertCount];
				Vector4[] laUVw = new Vector4[lVertCount];
				Color[] laColors = new Color[lVertCount];

				int[] laIndices = new int[maParticles.Length * 6];
				int lVertIndex = 0;
				int lIndiceIndex = 0;
				int lMaxIndice = 0;

				// Bounds are set by hand from each particle's size, because the vertices sit only
				// at particle centres. With no particles they stay zero-sized at the origin.
				Bounds lBounds;
				lBounds = new Bounds ();
				bool lbBoundsInitialised = false;

				foreach(SCParticle lParticle in maParticles) {

						//Grow the bounds to surround the particles
						if(!lbBoundsInitialised) {
								lbBoundsInitialised = true;
								lBounds.center = lParticle.position;
								lBounds.size = new Vector3(lParticle.size, lParticle.size, lParticle.size);
						}
						else {
								lBounds.Encapsulate(new Bounds(lParticle.position, new Vector3(lParticle.size, lParticle.size, lParticle.size)));
						}

						for(int j = 0; j < 4; j++) {
								laVertices [lVertIndex + j] = lParticle.position;
								laColors [lVertIndex + j] = lParticle.color;
								// x = rotation, y = size, z and w = this corner's direction.
								laUVw [lVertIndex + j] = new Vector4(lParticle.rotation, lParticle.size, quadDirections[j].x, quadDirections[j].y);
						} 

						for(int i = 0; i < 6; i++) {
								int lCalucatedIndex = lIndiceIndex + i;
								int lOffsetIndex = indexOffsets [i] + lVertIndex;
								laIndices[lCalucatedIndex] = lOffsetIndex;
								if(lOffsetIndex > lMaxIndice){
										lMaxIndice = lOffsetIndex;
								} 
						}

						lIndiceIndex += 6;

						lVertIndex += 4;

				}

				mMesh.vertices = laVertices;
				mMesh.colors = laColors;
				mMesh.tangents = laUVw;
				mMesh.triangles = laIndices;
				mMesh.bounds = lBounds;

		}

		public void AssignMaterial(string materialPath) {	
				AssignMaterial(Resources.Load<Material>(materialPath));
		}

		public void AssignMaterial(Material material) {
				GameObjectHelper.SetMeshRenderGameObjectProperties(this.gameObject, mMesh, material, false);
		}

	void LateUpdate() {

		if(mMaterial == null) {
			mMaterial = this.gameObject.GetComponent<MeshRenderer>().material;
		}

		if(mMaterial != null) {
						mMaterial.SetFloat("aspectRatio", CameraWrapper.GetInstance().aspectRatio);
		}

	}

}
