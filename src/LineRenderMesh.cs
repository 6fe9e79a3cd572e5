/*
 * Builds a one-shot mesh in which each line becomes a flat quad: makeQuad offsets both ends
 * sideways by half the line width, along the cross product of the line's normal and its direction.
 * AddLine collects lines, and BuildMesh turns them into vertices, UVs and triangles and then drops
 * the list, so the instance takes no lines after that.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineRenderMesh
{
	private float mfLineWidth;
	private Mesh mMesh;
	private List<Line> maLines;

	public LineRenderMesh(float lineWidth = 0.03f, int lineCount = -1)
	{
		mMesh = new Mesh();

		if (lineCount < 1)
		{
			maLines = new List<Line>();
		}
		else
		{
			maLines = new List<Line>(lineCount);
		}

		mfLineWidth = lineWidth;
	}

	private struct Line
	{
		public Vector3 start;
		public Vector3 end;
		public Vector3 normal;

		public Line(Vector3 start, Vector3 end, Vector3 normal)
		{
			this.start = start;
			this.end = end;
			this.normal = normal;
		}
	}

	public Mesh mesh
	{
		get
		{
			return mMesh;
		}
	}

	private Vector3[] makeQuad(Vector3 s, Vector3 e, Vector3 normal, bool fixedLineWidth)
	{
		Vector3 lineDirection = e - s;
		Vector3 normalized = Vector3.Cross(normal, lineDirection);
		normalized.Normalize();

		// Without a fixed width the half-width grows with distance from the origin: width 0.03 at
		// an end of length 10 gives 0.03 × 10 / 2 = 0.15.
		float lineStartOffset = fixedLineWidth ? mfLineWidth / 2.0f : (mfLineWidth / (1f / s.magnitude)) / 2.0f;
		float lineEndOffset = fixedLineWidth ? mfLineWidth / 2.0f : (mfLineWidth / (1f / e.magnitude)) / 2.0f;

		Vector3[] vertices = new Vector3[4];
		// Vertices 0 and 1 straddle the start, and 2 and 3 straddle the end.
		vertices[0] = s + (normalized * lineStartOffset);
		vertices[1] = s + (normalized * (-lineStartOffset));
		vertices[2] = e + (normalized * lineEndOffset);
		vertices[3] = e + (normalized * (-lineEndOffset));

		return vertices;
	}

    public void AddLine(Vector3 s, Vector3 e) 
    {
        // This is the normal of the plane through the origin, s and e. If s and e lie on one line
        // through the origin it is zero, the side vector normalizes to zero and the quad
        // collapses.
        Vector3 normal = Vector3.Cross(s, e);

        AddLine(s, e, normal);
    }

	public void AddLine(Vector3 s, Vector3 e, Vector3 normal)
	{
		Line line = new Line(s, e, normal);
		maLines.Add(line);
	}

	public void BuildMesh(bool fixedLineWidth = true)
	{
		DebugUtils.Assert(maLines != null && maLines.Count > 0);

		Vector3[] vertices = new Vector3[maLines.Count * 4];
		int[] triangles = new int[maLines.Count * 6];
		Vector2[] uvs = new Vector2[maLines.Count * 4];

		int v = 0, t = 0;
		foreach (Line line in maLines)
		{
			Vector3[] quad = makeQuad(line.start, line.end, line.normal, fixedLineWidth);
			vertices[v] = quad[0];
			vertices[v + 1] = quad[1];
			vertices[v + 2] = quad[2];
			vertices[v + 3] = quad[3];

			uvs[v] = new Vector2(0.0f, 0.0f);
			uvs[v + 1] = new Vector2(0.0f, 1.0f);
			uvs[v + 2] = new Vector2(1.0f, 0.0f);
			uvs[v + 3] = new Vector2(1.0f, 1.0f);

			triangles[t] = v;
			triangles[t + 1] = v + 1;
			triangles[t + 2] = v + 2;

			triangles[t + 3] = v + 1;
			triangles[t + 4] = v + 3;
			triangles[t + 5] = v + 2;

			v += 4;
			t += 6;
		}

		mMesh.vertices = vertices;
		mMesh.uv = uvs;
		mMesh.triangles = triangles;
		mMesh.RecalculateBounds();

		maLines = null;
	}
}
