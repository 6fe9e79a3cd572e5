/*
 * Builds a sky dome mesh once at startup and then, every frame, feeds its materials the sun
 * direction, a sunset blend factor and an opacity. Start runs only when base.Start() returns true.
 * It calls createSphere twice into one shared vertex list, which yields two latitude bands stored
 * as two submeshes. createSphere appends to the lists it is given and offsets its indices, so each
 * band's triangles point into the right part of the combined vertex list. Update reads the live
 * sun position only in sky view; in every other state it reuses the direction it stored on the
 * previous frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sky : StaticAccess
{
	private const int X_VERTEX_COUNT = 36;
	private const int Y_VERTEX_COUNT = 10;
	private const float SUNSET_THRESHOLD = 8f;
	private const float SKY_FADE_MIN_FOV = 10.0f;
	private const float SKY_FADE_MAX_FOV = 45.0f;
	
	public float radius = 20.0f;
	public CameraWrapper cameraWrapper;
	public Transform sunTransform;
	
	private int miXCount;
	private int miYCount;
	private Mesh mMesh;
	private MeshRenderer mMeshRenderer;

	// cache the sun normal when we are not in sky view so we
	// don't have to set it every frame
	private Vector3 lvSunNormalCache;
	
	
	// Use this for initialization
	void Start ()
	{
		if(base.Start())
		{
			Vertex.ResetIndexCounter();
			
			mMesh = new Mesh();
		
			List<Vector3> vertices = new List<Vector3>();
			List<int> triangles = new List<int>();
			List<int> triangles2 = new List<int>();
			
			// focus the mesh triagles around -90 degrees because the
			// sun's apparently red color is visible due to the lack of
			// red color in the sky at just above the horizone to match
			// the colors visible during sunset, otherwise you'd have a
			// weird blue ring around the sunset/sunrise
			createSphere(ref vertices, ref triangles, 0, radius, Vector3.zero, X_VERTEX_COUNT, Y_VERTEX_COUNT, true, 0.0f, 90f);
			// The first band has one pole vertex and 10 rings of 37 vertices, 371 in all, so
			// vertices.Count passes 371 as this band's index offset.
			createSphere(ref vertices, ref triangles2, vertices.Count, radius, Vector3.zero, X_VERTEX_COUNT, 2, true, 90f, 110f);
			
			mMesh.vertices = vertices.ToArray();
			// Submesh i is drawn with material i of the renderer, so each band can get its own
			// material.
			mMesh.subMeshCount = 2;
			mMesh.SetTriangles(triangles.ToArray(), 0);
			mMesh.SetTriangles(triangles2.ToArray(), 1);
			mMesh.RecalculateBounds();
			mMesh.Optimize();
			
			MeshFilter meshFilter = gameObject.AddComponent<MeshFilter>();
			meshFilter.mesh = mMesh;
			
			mMeshRenderer = GetComponent<MeshRenderer>();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		base.Update();
		
		Vector3 sunNormal;
		if(StateManager.state == StateManager.AppState.SkyView)
		{
			// Treats the sun's world position as a direction from the origin and expresses it in
			// the dome's local space, which is the space the mesh vertices use.
			sunNormal = transform.InverseTransformDirection(sunTransform.position).normalized;
		}
		else
		{
			sunNormal = lvSunNormalCache;
		}
		
		float sunPitch = sunNormal.ExtractPitch();
		
		// A pitch of 8 gives 0, a pitch of 0 gives 1, and a pitch of -8 gives 2. The clamp holds
		// the result at 2 for lower pitches and at 0 for higher ones.
		float sunsetBlend = 1f - (sunPitch / SUNSET_THRESHOLD);
		sunsetBlend = Mathf.Clamp(sunsetBlend, 0f, 2f);
		
		// Max keeps the opacity at 0 for fields of view narrower than 10.
		float opacityFromFOV = Mathf.Max(0f, MathHelper.Remapf(cameraWrapper.verticalFOV,
											   SKY_FADE_MIN_FOV, SKY_FADE_MAX_FOV,
											   0f, 1f));
		float skyOpacity = opacityFromFOV * animatedValue;

		// Iris openings from 0 to 1 scale the opacity between 0.6 and 1.
		skyOpacity *= MathHelper.Remapf(HDRManager.lens.normalizedIrisOpening, 0f, 1f, 0.6f, 1.0f);
		
		// These are shared materials, so the values are written to the material assets themselves,
		// for both bands.
		foreach(Material lvMaterial in mMeshRenderer.sharedMaterials)
		{
			lvMaterial.SetVector("sunNormal", new Vector4(sunNormal.x, sunNormal.y, sunNormal.z, 1f));
			lvMaterial.SetFloat("sunsetMultiplier", sunsetBlend);
			lvMaterial.SetFloat("skyOpacity", skyOpacity);
		}
		
		lvSunNormalCache = sunNormal;
	}
	
	// NOTE lat/lng here are in degrees
	void createSphere(ref List<Vector3> vertices, ref List<int> triangles,
					  int indexStartOffset,
					  float radius, Vector3 positionOffset,
					  int liLon, int liLat,
					  bool lbReverseWindingOrder = false,
					  float startLat = 0.0f, float endLat = 180.0f)
	{
		// Set to 1 when the band starts at the north pole, because a single pole vertex then comes
		// before the first ring.
		int miPoleVertexOffset;
		float latSpan = endLat - startLat;
		
		float deltaLat = latSpan / liLat;
		if(startLat == 0.0f)
		{
			miPoleVertexOffset = 1;
		} else
		{
			miPoleVertexOffset = 0;
		}
		
		float lat = startLat;
		// Latitude runs from the top. A latitude of 0 adds the single top vertex, and 180 adds the
		// single bottom vertex and ends the loop. Any other latitude adds a ring of liLon + 1
		// vertices.
		while(lat <= endLat)
		{
			if(lat == 0.0f)
			{
				vertices.Add(Vector3.up * radius);
				
			} else if(lat == 180.0f)
			{
				vertices.Add(Vector3.up * -radius);
				break;
			} else
			{
				float latRad = Mathf.Deg2Rad * lat;
				float sinLatRad = Mathf.Sin(latRad);
				float cosLatRad = Mathf.Cos(latRad);
				
				for(int a = 0; a <= liLon; a++)
				{
					// When a equals liLon, longitude 0 is repeated, so each ring closes on a
					// duplicate seam vertex. The index arithmetic below depends on that ring size.
					float lon = (Mathf.PI * 2 * (a == liLon ? 0 : a) / liLon);
					float sinLon = Mathf.Sin(lon);
					float cosLon = Mathf.Cos(lon);
					
					// y is cos(lat), so a latitude of 90 lies on the horizon plane (y = 0), and
					// larger latitudes lie below it.
					vertices.Add(new Vector3(sinLatRad * cosLon,
											 cosLatRad,
											 sinLatRad * sinLon) * radius);
				}				
			}
			
			lat += deltaLat;
		}
		
		if(startLat == 0.0f)
		{
			// This is the top fan: the pole sits at indexStartOffset and the first ring begins
			// right after it. When a = liLon - 1, index a + 2 is the seam vertex.
			for(int a = 0; a < liLon; a++)
			{
				// top
				if(lbReverseWindingOrder)
				{
					triangles.Add(indexStartOffset);
					triangles.Add(indexStartOffset + a + 1);
					triangles.Add(indexStartOffset + a + 2);	
				} else
				{
					triangles.Add(indexStartOffset + a + 2);
					triangles.Add(indexStartOffset + a + 1);
					triangles.Add(indexStartOffset);	
				}
			}
		}
				
		for(int lat2 = 0; lat2 < liLat - 1; lat2++)
		{
			for(int a = 0; a < liLon; a++)
			{
				// For example, with liLon 36, lat2 1, a 0 and a pole vertex, this is 0 + 37 + 1 =
				// 38, and nextIndex is 75.
				int currentIndex = a + lat2 * (liLon + 1) + miPoleVertexOffset + indexStartOffset;
				int nextIndex = currentIndex + liLon + 1;
				
				// Each quad becomes two triangles. The flag reverses their vertex order, which
				// flips the side that faces forward.
				if(lbReverseWindingOrder)
				{
					triangles.Add(nextIndex + 1);
					triangles.Add(currentIndex + 1);
					triangles.Add(currentIndex);
					
					triangles.Add(nextIndex);
					triangles.Add(nextIndex + 1);
					triangles.Add(currentIndex);
				} else
				{
					triangles.Add(currentIndex);
					triangles.Add(currentIndex + 1);
					triangles.Add(nextIndex + 1);
					
					triangles.Add(currentIndex);
					triangles.Add(nextIndex + 1);
					triangles.Add(nextIndex);
				}
			}
		}
		
		// This is the bottom fan, built around the last vertex added (the south pole) and counting
		// back through the final ring.
		if(endLat == 180.0f)
		{
			for(int a = 0; a < liLon; a++)
			{
				// bottom
				if(lbReverseWindingOrder)
				{
					triangles.Add(vertices.Count - (a + 1) - 1);
					triangles.Add(vertices.Count - (a + 2) - 1);
					triangles.Add(vertices.Count - 1);
				} else
				{
					triangles.Add(vertices.Count - 1);
					triangles.Add(vertices.Count - (a + 2) - 1);
					triangles.Add(vertices.Count - (a + 1) - 1);
				}
			}
		}
	}
}
