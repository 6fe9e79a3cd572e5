/*
 * Builds a single flat quad at z = 0 that covers the given rect, with UVs running from 0 to 1
 * across it.
 */
using UnityEngine;

public class QuadMesh 
{
	private const int VERTEX_COUNT = 4;

	private Mesh mMesh;

	public Mesh mesh
	{
		get
		{
			return mMesh;
		}
	}

	public QuadMesh(Rect rect)
	{
		mMesh = new Mesh();

		Vector3[] vertices = new Vector3[VERTEX_COUNT];
		int[] indices = new int[6];
		Vector2[] uvs = new Vector2[VERTEX_COUNT];

		int v = 0, i = 0;

		// Corner order is bottom-left, top-left, top-right, bottom-right; a rect at (0,0) of size
		// 2×1 gives (0,0), (0,1), (2,1), (2,0).
		vertices[v] = new Vector3(rect.xMin, rect.yMin, 0.0f);
		vertices[v + 1] = new Vector3(rect.xMin, rect.yMax, 0.0f);
		vertices[v + 2] = new Vector3(rect.xMax, rect.yMax, 0.0f);
		vertices[v + 3] = new Vector3(rect.xMax, rect.yMin, 0.0f);

		uvs[v] = new Vector2(0.0f, 0.0f);
		uvs[v + 1] = new Vector2(0.0f, 1.0f);
		uvs[v + 2] = new Vector2(1.0f, 1.0f);
		uvs[v + 3] = new Vector2(1.0f, 0.0f);

		// Triangles 0,1,3 and 1,2,3 run clockwise as seen from negative z, which Unity renders as
		// the front face.
		indices[i] = v;
		indices[i + 1] = v + 1;
		indices[i + 2] = v + 3;

		indices[i + 3] = v + 1;
		indices[i + 4] = v + 2;
		indices[i + 5] = v + 3;

		v += 4;
		i += 6;

		mMesh.vertices = vertices;
		mMesh.uv = uvs;
		mMesh.triangles = indices;
		mMesh.RecalculateBounds();
	}
}
