/*
 * Builds a flat ring or arc mesh in the XZ plane from two concentric vertex loops, optionally with
 * a downward-facing copy underneath. The constructor places one inner and one outer vertex per
 * segment, joins neighbouring pairs into two triangles, and uploads the result to a Unity Mesh. A
 * dynamic ring keeps its unit-circle directions and index arrays, so SetRingSize can rescale it
 * and SetRingDrawFraction can draw only the front part of the triangle list. SetRingDrawAll then
 * restores the full list. A static ring releases those arrays once it is built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RingMesh {

		private Mesh mMesh;
		private int miSegments;
		private bool mbIsDynamic;

		/// <summary>
		/// Unit-circle (x, z) direction of each segment, filled only for a dynamic ring; scaling it
		/// by a radius gives that vertex's position.
		/// </summary>
		private Vector2[] maVertexPositions;
		private int[] maVerticesInner;
		private int[] maVerticesOuter;
		/// <summary>
		/// Two vertices per segment per pass, so 2 * segments without the underside and 4 *
		/// segments with it.
		/// </summary>
		private int miVertexCount;
		/// <summary>
		/// Full triangle list, kept for dynamic rings so that a truncated draw can be undone.
		/// </summary>
		private int[] maIndices;
		/// <summary>
		/// True while mesh.triangles holds a truncated list, so SetRingDrawAll only reassigns when
		/// it has to.
		/// </summary>
		private bool mbIsDrawingFraction;

		/// <summary>
		/// Shortcut for a white, static, full 360-degree ring.
		/// </summary>
		public RingMesh(float innerSize, float outerSize, int segments, bool createUnderside) : this(innerSize, outerSize, segments, createUnderside, Color.white, Color.white, 0f, 360f, false){}

		public RingMesh(float innerSize, float outerSize, int segments, bool createUnderside, Color innerColor, Color outerColor, float startAngle = 0f, float sweepAngle = 360f, bool isDynamic = false) {

				mbIsDrawingFraction = false;
				mbIsDynamic = isDynamic;
				miSegments = segments;

				// Triangles are built from each Vertex's index, so those indices have to match the
				// vertex's position in lVertList for the mesh arrays to line up.
				Vertex.ResetIndexCounter(); 

				List<Vertex> lVertList = new List<Vertex>();
				List<int> lTriangleList = new List<int>();

				float lfAngleIncrement;

				// A partial arc spreads segments - 1 steps over the sweep, so the last vertex
				// lands on the end angle: 90 degrees with 4 segments gives 0, 30, 60 and 90. A
				// full circle uses segments steps, giving 0, 90, 180 and 270 for 4 segments. The
				// closing quad below then joins the last vertex back to the first.
				if(sweepAngle < 360f) {
					lfAngleIncrement = sweepAngle / (miSegments - 1);
				}
				else {
					lfAngleIncrement = sweepAngle / miSegments;
				}

				if(mbIsDynamic){
					maVertexPositions = new Vector2[miSegments];
				}

				// Only the first miSegments slots are written. On the underside pass they are
				// overwritten with the bottom indices, so SetRingSize reaches the earlier pass by
				// stepping back from them.
				maVerticesInner = new int[miSegments * 2 + 1];
				maVerticesOuter = new int[miSegments * 2 + 1];

				float lfx, lfy;
				Vector3 lvPos;
				float lfAngle;
				// The v coordinate runs s / segments, so even a full circle stops one step short
				// of 1.
				float lfUVrow = 1f / miSegments;

				//Loop twice for top and bottom
				for(int l = 0; l < (createUnderside ? 2 : 1); l++) {

						Vertex lVertex;
						bool lbIsBottom = (l == 1);
						Vector3 lvNormal = lbIsBottom ? Vector3.down : Vector3.up;

						for(int s = 0; s < miSegments; s++) {

								lfAngle = s * lfAngleIncrement;

								//Compute the position of the vertices (keep as a 2D vector for displacing later)
								lfx = -Mathf.Cos(Mathf.Deg2Rad * (lfAngle + startAngle));
								lfy =  Mathf.Sin(Mathf.Deg2Rad * (lfAngle + startAngle));

								if(mbIsDynamic) {
									maVertexPositions[s] = new Vector2(lfx, lfy);
								}

								lvPos = new Vector3(lfx * innerSize, 0f, lfy * innerSize);
								// The inner edge takes u = 1 and the outer edge u = 0.
								lVertex = new Vertex(lvPos, new Vector2(1f, lfUVrow * s), lvNormal, innerColor);
								lVertList.Add(lVertex);
								maVerticesInner[s] = lVertex.index;

								lvPos = new Vector3(lfx * outerSize, 0f, lfy * outerSize);
								lVertex = new Vertex(lvPos, new Vector2(0f, lfUVrow * s), lvNormal, outerColor);
								lVertList.Add(lVertex);
								maVerticesOuter[s] = lVertex.index;

								// Each segment after the first adds the quad between it and the
								// previous segment: two triangles, six indices.
								if(s > 0) {

										if(lbIsBottom) { 
												//Triangles for the top should be created clockwise - or anti-clockwise for the bottom
												new Triangle (maVerticesOuter[s], maVerticesOuter[s - 1], maVerticesInner[s]).addToIndices (lTriangleList);
												new Triangle (maVerticesInner[s], maVerticesOuter[s - 1], maVerticesInner[s - 1]).addToIndices (lTriangleList);
										}
										else {
												//Triangles for the top should be created clockwise
												new Triangle (maVerticesOuter[s], maVerticesInner[s], maVerticesOuter[s-1]).addToIndices (lTriangleList);
												new Triangle (maVerticesInner[s], maVerticesInner[s-1], maVerticesOuter[s-1]).addToIndices (lTriangleList);
										}
								}

						}

						//Tie of the last section
						if(sweepAngle == 360f) {
							if(lbIsBottom){
								new Triangle(maVerticesOuter[0], maVerticesOuter[segments - 1], maVerticesInner[0]).addToIndices (lTriangleList);
								new Triangle(maVerticesInner[0], maVerticesOuter[segments - 1], maVerticesInner[segments - 1]).addToIndices (lTriangleList);
							}
							else {
								new Triangle(maVerticesOuter[0], maVerticesInner[0], maVerticesOuter[segments - 1]).addToIndices (lTriangleList);
								new Triangle(maVerticesInner[0], maVerticesInner[segments - 1], maVerticesOuter[segments - 1]).addToIndices (lTriangleList);
							}
						}

				}

				mMesh = new Mesh ();
				miVertexCount = lVertList.Count;

				Vector3[] lVertPos = new Vector3[miVertexCount];
				Vector2[] lVertUVs = new Vector2[miVertexCount];
				Vector3[] lVertNorms = new Vector3[miVertexCount];
				Color[] lVertColors = new Color[miVertexCount];

				int i = 0;
				foreach(Vertex v in lVertList) {
					lVertPos[i] = v.position;
					lVertUVs[i] = v.uv;
					lVertNorms[i] = v.normal;
					lVertColors[i] = v.color;
					i++;
				}

				mMesh.vertices = lVertPos;
				mMesh.uv = lVertUVs;
				mMesh.normals = lVertNorms;
				mMesh.colors = lVertColors;
				maIndices = lTriangleList.ToArray ();
				mMesh.triangles = maIndices;
				mMesh.RecalculateBounds ();

				if(!mbIsDynamic) {
					//Dont need the vertex/triangle arrays for a static mesh
					maVerticesInner = null;
					maVerticesOuter = null;
					maIndices = null;
				}

		}

		public Mesh mesh {
				get{ return mMesh; }
		}

		/// <summary>
		/// Writes a fresh position array through the index arrays, reaching the top pass by
		/// stepping back from the underside's indices.
		/// </summary>
		public void SetRingSize(float innerSize, float outerSize, bool recalculateBounds = true) {

				// A static ring ignores the call, since its index arrays were released in the
				// constructor.
				if(mbIsDynamic) {

						// Only positions are replaced; the normals, UVs and colours set in the
						// constructor stay as they are.
						Vector3[] lvPos = new Vector3[miVertexCount];
						for(int s = 0; s < miSegments; s++) {
								// o steps by one pass's vertex count. With an underside it takes 0
								// and then 2 * segments, so both the bottom slot and the matching
								// top slot are written. For example, with 3 segments and indices
								// starting at 0, inner[0] = 6 writes slot 6 and slot 0.
								for(int o = 0; o < miVertexCount; o += miSegments * 2) {
										lvPos [ maVerticesInner [s] - o ] = new Vector3 (maVertexPositions [s].x * innerSize, 0f, maVertexPositions [s].y * innerSize);
										lvPos [ maVerticesOuter [s] - o ] = new Vector3 (maVertexPositions [s].x * outerSize, 0f, maVertexPositions [s].y * outerSize);
								}
						}

						mMesh.vertices = lvPos;

						if(recalculateBounds) {
							mMesh.RecalculateBounds ();
						}
				}

		}

	/// <summary>
	/// Needs a dynamic ring, because a static one has set maIndices to null. The count is rounded
	/// down to whole quads of 6 indices: 60 indices at fraction 0.55 gives 33, minus 33 % 6 = 3,
	/// leaving 30 indices or 5 quads. The top pass comes before the underside in the list, so with
	/// an underside any fraction up to 0.5 draws only the top.
	/// </summary>
	public void SetRingDrawFraction(float fraction) {

		int lMaxIndices = maIndices.Length; 
		int lMaxIndicesForCount = (int)Mathf.Floor (lMaxIndices * fraction);

		int lMod = lMaxIndicesForCount % 6;

		int lMaxIndicesForCountDiv3 = lMaxIndicesForCount - lMod;

		int[] lFractionIndices = new int[lMaxIndicesForCountDiv3];

		Array.Copy (maIndices, lFractionIndices, lMaxIndicesForCountDiv3);

		mMesh.triangles = lFractionIndices;

		mbIsDrawingFraction = true;

	}

	/// <summary>
	/// Puts back the stored full list, undoing SetRingDrawFraction.
	/// </summary>
	public void SetRingDrawAll() {
		if(mbIsDrawingFraction) {
			mMesh.triangles = maIndices;
			mbIsDrawingFraction = false;
		}
	}

		/// <summary>
		/// Three vertex indices that are appended in order to a flat index list; their order sets
		/// the winding.
		/// </summary>
		public struct Triangle {

				private const int TRIANGLE_INDEX_COUNT = 3;

				public int[] indices;

				public Triangle(int i1, int i2, int i3) {
						indices = new int[]{ i1, i2, i3 };
				}

				public void addToIndices(List<int> triangleList) {

						for(int i = 0; i < TRIANGLE_INDEX_COUNT; i++) {
								triangleList.Add (indices[i]);
						}

				}
		}

}
