/*
 * Builds one face of a cube-sphere, the face towards -x, cut into segmentsPerSide ×
 * segmentsPerSide quads whose corners are normalized onto the unit sphere and scaled to radius
 * size/2. Quads don't share vertices, so n segments give 4n² vertices and 6n² indices. With
 * spherical normals each vertex gets a horizontal tangent derived from its yaw; otherwise the face
 * axes are used. The constructor copies the vertex list into the mesh arrays and stores each
 * bitangent in the vertex colour.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuadSphereMeshImproved 
{
	private const int QUAD_VERTICES_COUNT = 4;
	private const int QUAD_INDICES_COUNT = 6;
	private const int CUBE_FACES = 6;

	private struct CubeFace
	{
		public Vector3 faceDirection;
		public Vector3 xDirection;
		public Vector3 yDirection;

		public CubeFace(Vector3 faceDirection, Vector3 xDirection, Vector3 yDirection)
		{
			this.faceDirection = faceDirection;
			this.xDirection = xDirection;
			this.yDirection = yDirection;
		}
	}

	/// <summary>
	/// Built by the first instance and shared by later ones. It holds a single face, so that face's
	/// U values stay within [0, 1/6].
	/// </summary>
	private static List<CubeFace> saCubeFaces = null;

	private Mesh mMesh;
	private List<Vertex> maVertices;
	private List<int> maIndices;

	private int miCurrentVertexIndex;
	/// <summary>
	/// These split each quad along its 0–2 diagonal. Since back × up points to +x, opposite the
	/// face, this order is what makes the triangles face away from the centre.
	/// </summary>
	private int[] indexOffsets = { 2, 1, 0, 0, 3, 2 };
	private int miFace;

	public Mesh mesh
	{
		get 
		{
			return mMesh;
		}
	}

	public QuadSphereMeshImproved(float size, int segmentsPerSide, bool sphericalNormals = true)
	{
		if (saCubeFaces == null)
		{
			saCubeFaces = new List<CubeFace>();
			
			saCubeFaces.Add(new CubeFace(Vector3.left, Vector3.back, Vector3.up));
		}

		Vertex.ResetIndexCounter();

		mMesh = new Mesh();
		maVertices = new List<Vertex>();

		maIndices = new List<int>();
		miCurrentVertexIndex = 0;

		float sizeHalf = 0.5f * size;
		foreach(CubeFace cubeFace in saCubeFaces)
		{
			createSubdividedQuad(cubeFace, sizeHalf, segmentsPerSide, sphericalNormals);
		}

		int numVertices = maVertices.Count;

		Vector3[] vertices = new Vector3[numVertices];
		Vector2[] uvs = new Vector2[numVertices];
		Vector3[] normals = new Vector3[numVertices];
		Vector4[] tangents = new Vector4[numVertices];
		Color[] colors = new Color[numVertices];

		int i = 0;
		foreach(Vertex vertex in maVertices)
		{
			vertices[i] = vertex.position;
			uvs[i] = vertex.uv;
			normals[i] = vertex.normal;
			tangents[i] = vertex.tangent;

			colors[i] = new Color(vertex.biTangent.x, vertex.biTangent.y, vertex.biTangent.z);

			i++;
		}

		mMesh.vertices = vertices;
		mMesh.uv = uvs;
		mMesh.normals = normals;
		mMesh.triangles = maIndices.ToArray();
		mMesh.tangents = tangents;
		mMesh.colors = colors;

		mMesh.RecalculateBounds();
	}

	private void createSubdividedQuad(CubeFace cubeFace, float scale, int numSubdivisions, bool sphericalNormals)
	{
		Matrix4x4 cubeCoordAdjust = Matrix4x4.identity;
		cubeCoordAdjust.SetRow(0, cubeFace.xDirection);
		cubeCoordAdjust.SetRow(1, cubeFace.yDirection);
		cubeCoordAdjust.SetRow(2, cubeFace.faceDirection);

		float vertexDistCoefX = 2.0f / numSubdivisions;
		float vertexDistCoefY = 2.0f / numSubdivisions;

		// Corners are placed with these fixed axes, so every call builds the -x face whatever
		// cubeFace holds.
		Vector3 faceDirection = Vector3.left;
		Vector3 x = Vector3.back;
		Vector3 y = Vector3.up;

		for (int j=0; j < numSubdivisions; j++)
		{
			float vertexStartCoefX = -1.0f + j * vertexDistCoefX;

			for (int i=0; i < numSubdivisions; i++)
			{
				float vertexStartCoefY = -1.0f + i * vertexDistCoefY;

				Vector3[] quadVertices =
				{
					x * (vertexStartCoefX) + y * (vertexStartCoefY),
					x * (vertexStartCoefX + vertexDistCoefX) + y * (vertexStartCoefY),
					x * (vertexStartCoefX + vertexDistCoefX) + y * (vertexStartCoefY + vertexDistCoefY),
					x * (vertexStartCoefX) + y * (vertexStartCoefY + vertexDistCoefY)
				};

				Vector3[] quadNormals = new Vector3[4];

				for (int v=0; v < quadVertices.Length; v++)
				{
					// Offsets in [-1, 1] lie on a plane one unit out along -x, and normalizing
					// puts each corner on the unit sphere; for example, corner (-1,-1,1) becomes
					// about (-0.577,-0.577,0.577).
					quadVertices[v] += faceDirection;
					quadVertices[v].Normalize();
					quadNormals[v] = sphericalNormals ? quadVertices[v] : faceDirection;

					quadVertices[v] *= scale;
				}

				// UVs
				float uvAreaStart = miFace / 6.0f;
				float uvAreaSize = 1.0f / 6.0f;

				// Both coordinates are flipped from [-1, 1] to [1, 0], and U is squeezed into this
				// face's sixth of the texture.
				float uvX0 = 1.0f - (vertexStartCoefX * 0.5f + 0.5f);
				float uvY0 = 1.0f - (vertexStartCoefY * 0.5f + 0.5f);
				float uvX1 = 1.0f - ((vertexStartCoefX + vertexDistCoefX) * 0.5f + 0.5f);
				float uvY1 = 1.0f - ((vertexStartCoefY + vertexDistCoefY) * 0.5f + 0.5f);

				uvX0 = uvAreaStart + uvX0 * uvAreaSize;
				uvX1 = uvAreaStart + uvX1 * uvAreaSize;

				Vector2[] quadUvs = 
				{
				new Vector2(uvX0, uvY0),
				new Vector2(uvX1, uvY0),
				new Vector2(uvX1, uvY1),
				new Vector2(uvX0, uvY1)
				};

				for (int v=0; v < quadVertices.Length; v++)
				{
					Vector4 tangent;
					Vector3 biTangent;

					if (sphericalNormals)
					{
						Vector3 p = quadVertices[v];

						float yaw = Vector3Extensions.ExtractYaw(p);
						float pitch = Vector3Extensions.ExtractPitch(p);

						// Yaw is treated as degrees and negated, so a yaw of 90 gives the tangent
						// (cos(-90°), 0, sin(-90°)) = (0, 0, -1). The tangent always lies in the
						// horizontal plane.
						float angleY = -yaw * Mathf.Deg2Rad;

						tangent = new Vector4(Mathf.Cos(angleY), 0.0f, Mathf.Sin(angleY));
						tangent.Normalize();
						biTangent = x;

						tangent.w = 1.0f;
					}
					else
					{
						tangent = x;
						biTangent = y;
					}


					maVertices.Add(new Vertex(quadVertices[v], quadUvs[v], quadNormals[v], tangent, biTangent));
				}

				for (int inds=0; inds < QUAD_INDICES_COUNT; inds++)
				{
					maIndices.Add(miCurrentVertexIndex + indexOffsets[inds]);
				}

				miCurrentVertexIndex += QUAD_VERTICES_COUNT;
			}
		}

		miFace++;
	}
}
