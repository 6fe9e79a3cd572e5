/*
 * Collects line segments and turns each into a four-vertex quad whose two start vertices share one
 * position and whose two end vertices share another, so the quad has no width of its own. The
 * segment direction scaled by 10 goes into the tangent channel, with w set to -1 or +1 to tell the
 * two sides apart. AddLine fills the list, BuildMesh writes the arrays into the Unity mesh, and
 * Clear empties it. A dynamic instance keeps its list and arrays for rebuilds, while a static one
 * drops them after BuildMesh, so Clear must come before adding lines again.
 */
using UnityEngine;

using System.Collections.Generic;

public class LineMesh
{
	private Mesh mMesh;
	private List<Line> maLines;
	private bool mbIsDynamic;
	/// <summary>
	/// Set once the index and UV arrays are filled; those depend only on the line count, so later
	/// builds of a dynamic mesh rewrite only positions, tangents and colours.
	/// </summary>
	private bool mbArraysBuilt;
	private Vector3[] maVertices;
	private Color[] maColors;
	private int[] maTriangles;
	private Vector2[] maUVs;
	private Vector4[] maAux;

	public LineMesh(int lineCount = 0, bool isDynamic = false)
	{
		mMesh = new Mesh();

		if (lineCount == 0)
		{
			maLines = new List<Line>();
		}
		else
		{
			maLines = new List<Line>(lineCount);
		}

		mbIsDynamic = isDynamic;
		mbArraysBuilt = false;
	}

	private struct Line
	{
		public Vector3 start;
		public Vector3 end;
		public Vector3 direction;
		public Color startColor;
		public Color endColor;

		public Line(Vector3 start, Vector3 end)
		{
			this.start = start;
			this.end = end;
			// For start (0,0,0) and end (1,0,0) this stores (10,0,0).
			this.direction = (end - start) * 10.0f;
			this.startColor = Color.white;
			this.endColor = Color.white;
		}

		public Line(Vector3 start, Vector3 end, Color startColor, Color endColor)
		{
			this.start = start;
			this.end = end;
			this.direction = (end - start) * 10.0f;
			this.startColor = startColor;
			this.endColor = endColor;
		}

		/// <summary>
		/// Shared by every Line, so the array returned by ToQuad is overwritten by the next call;
		/// copy its values out before calling again.
		/// </summary>
		private static Vector3[] sQuadBuffer = new Vector3[4];
		public Vector3[] ToQuad()
		{
			sQuadBuffer[0] = start;
			sQuadBuffer[1] = start;
			sQuadBuffer[2] = end;
			sQuadBuffer[3] = end;

			return sQuadBuffer;
		}
	}

	public Mesh mesh
	{
		get
		{
			return mMesh;
		}
	}

	public void AddLine(Vector3 s, Vector3 e)
	{
		Line line = new Line(s, e);
		maLines.Add(line);
	}

	public void AddLine(Vector3 s, Vector3 e, Color startColor, Color endColor)
	{
		Line line = new Line(s, e, startColor, endColor);
		maLines.Add(line);
	}

	public void BuildMesh()
	{
		DebugUtils.Assert(maLines != null && maLines.Count > 0);

		if (mbArraysBuilt == false)
		{
			mbArraysBuilt = true;

			maVertices = new Vector3[maLines.Count * 4];
			maColors = new Color[maLines.Count * 4];
			maTriangles = new int[maLines.Count * 6];
			maUVs = new Vector2[maLines.Count * 4];
			maAux = new Vector4[maLines.Count * 4];

			int i = 0, j = 0;
			foreach (Line line in maLines)
			{
				maUVs[i] = new Vector2(0.0f, 0.0f);
				maUVs[i + 1] = new Vector2(0.0f, 1.0f);
				maUVs[i + 2] = new Vector2(1.0f, 0.0f);
				maUVs[i + 3] = new Vector2(1.0f, 1.0f);

				// Two triangles per line over its four vertices: for the second line (i = 4, j =
				// 6) the indices are 4,5,6 and 5,7,6.
				maTriangles[j] = i;
				maTriangles[j + 1] = i + 1;
				maTriangles[j + 2] = i + 2;
 
				maTriangles[j + 3] = i + 1;
				maTriangles[j + 4] = i + 3;
				maTriangles[j + 5] = i + 2;

				i += 4;
				j += 6;
			}
		}

		{
			int i = 0;
			foreach (Line line in maLines)
			{
				Vector3[] quad = line.ToQuad();
				maVertices[i] = quad[0];
				maVertices[i + 1] = quad[1];
				maVertices[i + 2] = quad[2];
				maVertices[i + 3] = quad[3];

				Vector4 dirStart = new Vector4(line.direction.x, line.direction.y, line.direction.z);
				Vector4 dirEnd = dirStart;
				// Both sides of the quad carry the same direction and differ only in w: vertices 0
				// and 2 get -1, vertices 1 and 3 get +1.
				dirStart.w = -1.0f;
				dirEnd.w = 1.0f;

				maAux[i] = dirStart;
				maAux[i + 1] = dirEnd;
				maAux[i + 2] = dirStart;
				maAux[i + 3] = dirEnd;

				maColors[i] = maColors[i + 1] = line.startColor;
				maColors[i + 2] = maColors[i + 3] = line.endColor;

				i += 4;
			}
		}

		mMesh.vertices = maVertices;
		mMesh.colors = maColors;
		mMesh.RecalculateBounds();
		mMesh.uv = maUVs;
		mMesh.tangents = maAux;
		// Triangles are set after vertices so every index refers to an existing vertex.
		mMesh.triangles = maTriangles;

		if (mbIsDynamic == false)
		{
			maVertices = null;
			maColors = null;
			maUVs = null;
			maAux = null;
			maTriangles = null;
			maLines = null;
		}
	}

	public void Clear()
	{
		// A dynamic mesh keeps its arrays, so only the list is emptied; a static one needs a new
		// list because BuildMesh set it to null, and its arrays must be rebuilt.
		if (mbIsDynamic)
		{
			maLines.Clear();
		}
		else
		{
			maLines = new List<Line>();
			mbArraysBuilt = false;
		}

		mMesh.Clear();
	}
}
