/*
 * Packs stars into a mesh of quads: four vertices per star, all at the star's position, told apart
 * only by a corner sign pair stored with brightness and colour in each vertex tangent. In growable
 * mode, stars are appended with AddStarRenderable, and BuildMesh allocates fresh arrays and
 * triangles each time. In fixed-size mode the arrays are allocated once, and SetArrays rewrites
 * them from outside arrays, building the triangle list only on its first call.
 */
using UnityEngine;

public class StarsMesh
{
	struct StarVertex 
	{
		private Vector3 	mvPosition;
		private float 	mfBrightness;
		private float 	mfColor;				
		
		public StarVertex( Vector3 position, float brightness, float color)
		{
			mvPosition = position;
			mfBrightness = brightness;
			mfColor = color;
		}

		public Vector3 position
		{
			get
			{
				return mvPosition;
			}
		}

		public float brightness
		{
			get
			{
				return mfBrightness;
			}
		}

		public float color
		{
			get
			{
				return mfColor;
			}
		}
	}

	private Mesh mMesh;
	
	private StarVertex[] maStarVertices;
	
	private int miStarIndex;
	private int miStarCount;
	
	private int miMaxStarCount;
	private Vector3[] maVertices;
	private Vector4[] maAux;
	
	private bool mbMeshIsBuilt;
	
	/// <summary>
	/// Two triangles per quad, (0,1,3) and (1,2,3), offset by the star's first vertex. Star 2 uses
	/// vertices 8..11, giving 8,9,11,9,10,11.
	/// </summary>
	private int[] indexOffsets = new int[]{ 0, 1, 3, 1, 2, 3 };
	private Vector2[] quadDirections = new Vector2[] {new Vector2(-1, 1), new Vector2(1, 1), new Vector2(1, -1), new Vector2(-1, -1) };
	
	public StarsMesh(int maxStars, bool isImmutableSize)
	{
		mbMeshIsBuilt = false;
		
		miMaxStarCount = maxStars;
		
		mMesh = new Mesh();
		Debug.Log ("Creating renderableStarVertexArray of size: " + miMaxStarCount);
		maStarVertices = new StarVertex[miMaxStarCount];
		
		// Fixed-size mode treats every slot as live from the start, so miStarCount equals
		// maxStars.
		if (isImmutableSize == true)
		{
			maVertices = new Vector3[miMaxStarCount * 4];
			maAux = new Vector4[miMaxStarCount * 4];
			miStarCount = miMaxStarCount;
		}
	}
	
	public Mesh mesh
	{
		get
		{
			return mMesh;
		}
	}
	
	public void AddStarRenderable(Vector3 position, float brightness, float colorValue)
	{
		// Stars beyond the maximum are dropped silently, and the count stops at the maximum.
		if (miStarIndex < miMaxStarCount)
		{
			maStarVertices[miStarIndex++] = new StarVertex( position, brightness, colorValue);
		}
		
		miStarCount = miStarIndex;
	}
	
	public void BuildMesh()
	{
		mMesh.Clear();
		
		int v_count = miStarCount * 4;
		Vector3[] v = new Vector3[v_count];
		Vector4[] a = new Vector4[v_count];
		int[] t = new int[miStarCount * 6];
		
		int v_index = 0;
		int t_index = 0;
		int max_t = 0;
		for (int i = 0; i < miStarCount; ++i )
		{
			StarVertex sv = maStarVertices[i];
			for (int j = 0; j < 4; ++j)
			{
				v[v_index + j] = sv.position;
				// The tangent holds brightness, colour and the corner direction, for example (-1,
				// 1) for corner 0.
				a[v_index + j] = new Vector4( sv.brightness, sv.color, quadDirections[j].x, quadDirections[j].y);
			}
			
			for (int j = 0; j < 6; ++j)
			{
				int index = t_index + j;
				int index_t = indexOffsets[j] + v_index;
				t[ index] = index_t;
				if (index_t > max_t)
				{
					max_t = index_t;
				}
			}
			
			t_index += 6;
			v_index += 4;
			
		}
		
		mMesh.vertices = v;
		mMesh.tangents = a;
		mMesh.triangles = t;
		
		mMesh.RecalculateBounds();
		
		mbMeshIsBuilt = true;
	}
	
	/// <summary>
	/// Only the counters are zeroed; stored star data stays until it is overwritten.
	/// </summary>
	public void Reset()
	{
		miStarCount = 0;
		miStarIndex = 0;
	}
	
	public void SetArrays(ref Vector3[] positions, ref Vector2[] brightnessAndColor)
	{
		int index = 0;
		// positions and brightnessAndColor must hold at least miStarCount entries, and only
		// fixed-size meshes allocate maVertices and maAux.
		for (int i = 0; i < miStarCount; ++i)
		{
			for (int j = 0; j < 4; ++j)
			{
				maVertices[index + j] = positions[i];
				maAux[index + j] = new Vector4(brightnessAndColor[i].x, brightnessAndColor[i].y, quadDirections[j].x, quadDirections[j].y);
			}
			
			index += 4;
		}
		
		mMesh.vertices = maVertices;
		mMesh.tangents = maAux;
		
		if (mbMeshIsBuilt == false)
		{
			int[] tris = new int[miStarCount * 6];
			
			int triIndex = 0;
			index = 0;
			
			for (int i = 0; i < miStarCount; ++i)
			{
				for (int j = 0; j < 6; ++j)
				{
					int triangleIndex = triIndex + j;
					int vertexIndex = indexOffsets[j] + index;
					tris[ triangleIndex] = vertexIndex;
				}
				
				index += 4;
				triIndex += 6;
			}
			mMesh.triangles = tris;
			mbMeshIsBuilt = true;
		
		}
		
		mMesh.RecalculateBounds();
	}
	
}
