/*
 * Builds a sphere of radius size/2 from a cube: each of the six faces is cut into segmentsPerSide
 * × segmentsPerSide quads, and every corner is pushed onto the unit sphere by normalizing and then
 * scaled. Quads don't share vertices, so n segments give 24n² vertices and 36n² indices, e.g. 96
 * and 144 for n = 2. createSubdividedQuad appends to the vertex and index lists and advances
 * miFace, which picks each face's UV strip. The constructor then copies the lists into the mesh
 * arrays and stores each bitangent in the vertex colour.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuadSphereMesh 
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
	/// Built by the first instance and shared by all later ones; its order (right, left, up, down,
	/// forward, back) fixes which UV strip each face gets.
	/// </summary>
	private static List<CubeFace> saCubeFaces = null;

	private Mesh mMesh;
	private List<Vertex> maVertices;
	private List<int> maIndices;

	private int miCurrentVertexIndex;
	/// <summary>
	/// These split each quad along its 1–3 diagonal. For every face xDirection × yDirection equals
	/// faceDirection, so these triangles face away from the centre.
	/// </summary>
	private int[] indexOffsets = { 0, 1, 3, 1, 2, 3 };
	private int miFace;

	public Mesh mesh
	{
		get 
		{
			return mMesh;
		}
	}

	public QuadSphereMesh(float size, int segmentsPerSide, bool sphericalNormals = true)
	{
		if (saCubeFaces == null)
		{
			saCubeFaces = new List<CubeFace>();
			
			saCubeFaces.Add(new CubeFace(Vector3.right, Vector3.forward, Vector3.down));
			saCubeFaces.Add(new CubeFace(Vector3.left, Vector3.back, Vector3.down));
			saCubeFaces.Add(new CubeFace(Vector3.up, Vector3.left, Vector3.forward));
			saCubeFaces.Add(new CubeFace(Vector3.down, Vector3.left, Vector3.back));
			saCubeFaces.Add(new CubeFace(Vector3.forward, Vector3.left, Vector3.down));
			saCubeFaces.Add(new CubeFace(Vector3.back, Vector3.right, Vector3.down));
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

			// The three-argument Color constructor sets alpha to 1.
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
		// With zero segments this is infinity, but neither loop runs, so the face adds nothing.
		float vertexDistCoefX = 2.0f / numSubdivisions;
		float vertexDistCoefY = 2.0f / numSubdivisions;

		Vector3 faceDirection = cubeFace.faceDirection;
		Vector3 x = cubeFace.xDirection;
		Vector3 y = cubeFace.yDirection;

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
					// Corner offsets lie in [-1, 1] on a face plane one unit from the centre, so
					// normalizing lands each corner on the unit sphere.
					quadVertices[v] += faceDirection;
					quadVertices[v].Normalize();

					quadNormals[v] = sphericalNormals ? quadVertices[v] : faceDirection;

					quadVertices[v] *= scale;
				}

				// UVs
				float uvAreaStart = miFace / 6.0f;
				float uvAreaSize = 1.0f / 6.0f;

				// U and V are flipped from [-1, 1] to [1, 0], and U is squeezed into the face's
				// sixth of the texture. For n = 2 on face 0, the first column spans U from 1/6
				// down to 1/12.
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
						// This is never zero: the position always keeps a component along
						// faceDirection, while y lies in the face plane.
						tangent = Vector3.Cross(quadVertices[v], y);
						tangent.Normalize();
						tangent.w = 1.0f;
						biTangent = y;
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
