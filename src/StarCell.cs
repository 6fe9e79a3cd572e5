/*
 * Represents one rectangular right-ascension/declination patch of sky as an axis-aligned box,
 * placed at distance 800 and padded. Each patch holds a list of stars and a selected flag. It
 * offers a quick angular test of a ray against the direction of the box centre.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// <para>Star Cells are used to group star positions logically to divide calculation
/// overhead over multiple frames.</para>
/// </summary>
public class StarCell
{
	private const float CELL_DISTANCE = 800f;
	private const float CELL_EXTEND_BOUNDS = 160f;
	private const float SELECTION_ANGLE_DEGREES_THRESHOLD = 10f;
	/// <summary>
	/// Cosine of 10 degrees, about 0.985. A dot product above this value means the two directions
	/// lie within 10 degrees of each other.
	/// </summary>
	private static float sfSelectionCos = Mathf.Cos(SELECTION_ANGLE_DEGREES_THRESHOLD * Mathf.Deg2Rad);
	
	private List<Star> maStars;
	private bool mbSelected;
	private Bounds mBounds;
	
	// bounds center normal, for quick discounting of star cells
	private Vector3 mvBoundsNormal;
	
	public StarCell(float ra1, float dec1, float xStep, float yStep, Transform transform)
	{
		mbSelected = false;
		Vector3[] fourRadialPoints = new Vector3[4];
		
		float ra2 = ra1 + xStep;
		float dec2 = dec1 + yStep;
		
		// represents top-left, top-right, bottom-right, bottom-left of current cell
		fourRadialPoints[0] = Vector3Extensions.SphericalToEuler(ra1, dec1) * CELL_DISTANCE;
		fourRadialPoints[1] = Vector3Extensions.SphericalToEuler(ra2, dec1) * CELL_DISTANCE;
		fourRadialPoints[2] = Vector3Extensions.SphericalToEuler(ra2, dec2) * CELL_DISTANCE;
		fourRadialPoints[3] = Vector3Extensions.SphericalToEuler(ra1, dec2) * CELL_DISTANCE;
		
		Vector3 mvMin = fourRadialPoints[0];
		Vector3 mvMax = fourRadialPoints[0];
		
		// The box is the min/max taken over the four corner points only.
		for(int a = 1; a < 4; a++)
		{
			if(fourRadialPoints[a].x < mvMin.x)
			{
				mvMin.x = fourRadialPoints[a].x;
			}
			if(fourRadialPoints[a].y < mvMin.y)
			{
				mvMin.y = fourRadialPoints[a].y;
			}
			if(fourRadialPoints[a].z < mvMin.z)
			{
				mvMin.z = fourRadialPoints[a].z;
			}
			
			if(fourRadialPoints[a].x > mvMax.x)
			{
				mvMax.x = fourRadialPoints[a].x;
			}
			if(fourRadialPoints[a].y > mvMax.y)
			{
				mvMax.y = fourRadialPoints[a].y;
			}
			if(fourRadialPoints[a].z > mvMax.z)
			{
				mvMax.z = fourRadialPoints[a].z;
			}
		}
		
		mBounds = new Bounds();
		mBounds.SetMinMax(mvMin, mvMax);
		// Expand grows the total size by 160, which is 80 on each side.
		mBounds.Expand(CELL_EXTEND_BOUNDS);
		
		// The unit direction from the origin to the box centre, which IsWithinDotThreshold
		// compares against.
		mvBoundsNormal = mBounds.center.normalized;
		
		maStars = new List<Star>();
	}
	
	/// <summary>
	/// Returns the live list, so callers add stars to it directly.
	/// </summary>
	public List<Star> stars
	{
		get
		{
			return maStars;
		}
	}
	
	public bool selected
	{
		get
		{
			return mbSelected;
		}
		set
		{
			mbSelected = value;
		}
	}
	
	/// <summary>
	/// Ray keeps its direction normalized, so the dot product is the cosine of the angle between
	/// the ray and the cell centre. The ray's origin is ignored.
	/// </summary>
	public bool IsWithinDotThreshold(Ray ray)
	{
		return Vector3.Dot(ray.direction, mvBoundsNormal) > sfSelectionCos;
	}
}
