/*
 * Computes per-vertex tangents for a mesh's first submesh from its positions, UVs and normals, and
 * returns them for the caller to assign. For each triangle, the direction of increasing u is added
 * into tan1 and the direction of increasing v into tan2, at each of its three vertices. Each
 * summed tan1 is then made perpendicular to the normal, and w records handedness.
 */
using UnityEngine;

public static class Tangents {

	private struct Triangle {
		public int[] index;

		public Triangle(int v1, int v2, int v3) {
			index = new int[3];
			index[0] = v1;
			index[1] = v2;
			index[2] = v3;
		}

	}

	public static Vector4[] Generate(ref Mesh mesh) {

		Vector3[] verts = mesh.vertices;
		int vertexCount = mesh.vertexCount;
		int[] indices = mesh.GetIndices(0);
		int triangleCount = indices.Length / 3;

		Triangle[] triangles = new Triangle[triangleCount];

		int triArrUpTo = 0;
		for( int i = 0; i < triangleCount; i++) {
			triangles[i] =  new Triangle(indices[triArrUpTo], indices[triArrUpTo + 1 ], indices[triArrUpTo + 2 ]);
			triArrUpTo = triArrUpTo + 3;
		}

		Vector4[] tangents = new Vector4[vertexCount];
		Vector3[] tan1 = new Vector3[vertexCount * 2];
		Vector3[] tan2 = new Vector3[vertexCount];

		for( long i = 0; i < triangleCount; i++){

			int i1 = triangles[i].index[0];
			int i2 = triangles[i].index[1];
			int i3 = triangles[i].index[2];

			Vector3 v1 = verts[i1];
			Vector3 v2 = verts[i2];
			Vector3 v3 = verts[i3];

			Vector2 w1 = mesh.uv[i1];
			Vector2 w2 = mesh.uv[i2];
			Vector2 w3 = mesh.uv[i3];

			float x1 = v2.x - v1.x;
			float x2 = v3.x - v1.x;
			float y1 = v2.y - v1.y;
			float y2 = v3.y - v1.y;
			float z1 = v2.z - v1.z;
			float z2 = v3.z - v1.z;

			float s1 = w2.x - w1.x;
			float s2 = w3.x - w1.x;
			float t1 = w2.y - w1.y;
			float t2 = w3.y - w1.y;

			// If a triangle's UVs are collinear, this divides by zero, and the resulting
			// infinities or NaNs carry into that vertex's sums.
			float oneOverDenoL = 1f / (s1 * t2 - s2 * t1);

			// For example, positions (0,0,0), (1,0,0), (0,1,0) with UVs (0,0), (1,0), (0,1) give a
			// denominator of 1, sdir (1,0,0) and tdir (0,1,0).
			Vector3 sdir = new Vector3((t2 * x1 - t1 * x2) * oneOverDenoL, (t2 * y1 - t1 * y2) * oneOverDenoL, (t2 * z1 - t1 * z2) * oneOverDenoL);
			Vector3 tdir = new Vector3((s1 * x2 - s2 * x1) * oneOverDenoL, (s1 * y2 - s2 * y1) * oneOverDenoL, (s1 * z2 - s2 * z1) * oneOverDenoL);

			tan1[i1] += sdir;
			tan1[i2] += sdir;
			tan1[i3] += sdir;


			tan2[i1] += tdir;
			tan2[i2] += tdir;
			tan2[i3] += tdir;
		}

		Vector3[] norms = mesh.normals;
		for(long a = 0 ; a < vertexCount;a++) {
			Vector3 n = norms[a];
			Vector3 t = tan1[a];

			// Removing the component along the normal keeps the tangent in the surface plane.
			Vector3 test = (t - n * Vector3.Dot(n, t)).normalized;
			tangents[a] = test;
			// w is -1 where the v direction opposes normal × tangent, otherwise 1. For the example
			// above with normal (0,0,1), the cross product is (0,1,0), so w = 1.
			tangents[a].w = (Vector3.Dot(Vector3.Cross(n, t), tan2[a]) < 0f) ? -1f : 1f;
		}

		return tangents;

	}

}
