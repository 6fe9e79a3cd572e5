/*
 * Loads the star catalogue from a binary resource, hands each star to StarRenderer, and indexes it
 * both by id and in a 36 by 18 grid of 10-degree sky cells. Each frame, Update tests the selection
 * ray against every cell. For each cell that passes, it submits every star near enough to the ray
 * to SelectionManager, with a priority taken from the star's brightness. Start also records the
 * span of star distances as SystemRenderScale.distantSystemRange.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class Stars : MonoBehaviour, ISelectable
{
	public CameraWrapper cameraWrapper;
	public StarRenderer starRenderer;
	
	public enum SpriteColors
	{
		Blue = 0,
		Cyan,
		White,
		Beige,
		Yellow,
		Orange,
		Red,
		Unknown
	}
	
	private const float STAR_PRIORITY_MAX = 0.4999f;
	
	private const int STARCELLS_COUNTX = 36;
	private const int STARCELLS_COUNTY = 18;

	private Dictionary<uint, Star>	maStarDictionary;
	
	private StarCell[,] maStarCells;
	
	// Use this for initialization
	void Start ()
	{
		float distantStar = float.MaxValue;
		float closestStar = 0;
		
		maStarCells = new StarCell[STARCELLS_COUNTX, STARCELLS_COUNTY];
		
		ushort starCount;
		int iIndexCellX = 0;
		int iIndexCellY;
		
		float separationX;
		float separationY;
		
		separationX = 10;
		separationY = 10;
		
		// x steps 0..350 and y steps -90..80 in 10-degree steps, giving exactly 36 by 18 cells.
		// Each cell receives y shifted up by 90, so 0..170.
		for (float x = 0; x < 360; x = x + (separationX))
		{
			iIndexCellY = 0;
			for (float y = -90f; y < 90f; y = y + (separationY))
			{
				StarCell starCell = new StarCell(x, y + -(-90), separationX, separationY, transform);
				
				maStarCells[iIndexCellX, iIndexCellY] = starCell;
				
				iIndexCellY++;
			}
			
			iIndexCellX++;
		}
		
		TextAsset asset = Resources.Load("data/stardata") as TextAsset;
		Stream s = new MemoryStream( asset.bytes );
		BinaryReader reader = new BinaryReader( s );
		
		// The data starts with a 16-bit record count. Each record holds three uint32 ids, a
		// uint16, two strings, a float, a string and three floats for position.
		starCount = reader.ReadUInt16();
		
		// Capacity is one less than the count because the first record is read but not kept.
		maStarDictionary = new Dictionary<uint, Star>( starCount - 1);
		
		if (starCount > 0)
		{
			
			Debug.Log ("Star count = " + starCount);
			
			int realStarCount = 0;
			
			for (int i = 0; i < starCount; ++i)
			{
				Star star = new Star(	reader.ReadUInt32(), // id
				                     	reader.ReadUInt32(), // hr
				                     	reader.ReadUInt32(), // hd
				                     	reader.ReadUInt16(), // hip
				                     	reader.ReadString(),
				                     	reader.ReadString(),
				                     	reader.ReadSingle(),
				                     	reader.ReadString(),
				                     	new Vector3( reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()));
				
				// Record 0 is read so the reader stays aligned, but it is not added. AddStar runs
				// first so that the brightness and render position it fills in are on the star
				// that gets stored.
				if (i > 0)
				{
					starRenderer.AddStar( ref star);
					maStarDictionary.Add( star.id, star);
					++realStarCount;
					
					int iStarCellX;
					int iStarCellY;
					getStarCellIndex(star.ra, star.dec, out iStarCellX, out iStarCellY);
					// Only upper bounds are checked. An ra of 180 or a dec of -90 yields index 36
					// or 18, and the star is then left out of every cell.
					if (iStarCellX < STARCELLS_COUNTX && iStarCellY < STARCELLS_COUNTY)
					{
						maStarCells[iStarCellX, iStarCellY].stars.Add(star);
						
						star.SetCellIndices( iStarCellX, iStarCellY);
					}
					
					// closestStar ends as the largest distance and distantStar as the smallest,
					// matching the order Range receives them in.
					float dist = star.position.magnitude;
					
					if (dist > closestStar)
					{
						closestStar = dist;
					}
					
					if (dist < distantStar)
					{
						distantStar = dist;
					}
					
				}
			}
			
			SystemRenderScale.distantSystemRange = new Range( distantStar, closestStar);
		}
		
		
		starRenderer.BuildStars();
	}
	
	// Update is called once per frame
	void Update ()
	{
		Ray ray = cameraWrapper.selectionRay;

		StarCell cell;
		
		StarCell[,] oArrayCells = maStarCells;
		
		int iArraySizeX = oArrayCells.GetLength(0); // number of rows
		int iArraySizeY = oArrayCells.GetLength(1); // number of columns
		int iIndexCellX;
		int iIndexCellY;
		for (iIndexCellX = 0; iIndexCellX < iArraySizeX; iIndexCellX++)
		{
			for (iIndexCellY = 0; iIndexCellY < iArraySizeY; iIndexCellY++)
			{
				cell = maStarCells[iIndexCellX, iIndexCellY];
				
				if (cell.IsWithinDotThreshold(ray) == true)
				{
					cell.selected = true;
					
					foreach (Star star in cell.stars)
					{
						
						float dot = cameraWrapper.DotSelectionDirectionWithPosition( star.position);
						
						if (SelectionManager.IsWithinDotThreshold(dot) == true)
						{
							// A brightness of 0.746 gives a priority of 0.373.
							float priority = star.brightness * STAR_PRIORITY_MAX;
						
							SelectionManager.AddStarForConsideration( star, dot, priority);
							
						}
						

					}
				}
				else
				{
					cell.selected = false;
				}
			}
		}
	}

	/// <summary>
	/// Throws KeyNotFoundException for an id that was not loaded.
	/// </summary>
	public Vector3 GetStarRenderPositionFromID(uint id)
	{
		return maStarDictionary[id].renderPosition;
	}
	
	/// <summary>
	/// Shifts ra by 180 and flips dec so the cell indices start at 0. The int cast applies to a
	/// alone. For example, ra 10 and dec 45 give a = 190 and cellX 19, and d + 90 = 45 gives cellY
	/// 4.
	/// </summary>
	private void getStarCellIndex(float ra, float dec, out int cellX, out int cellY)
	{
		float a = ra + 180f;
		if (a > 360)
		{
			a -= 360;
		}
		float d = -dec;
		
		cellX = (int)a / 10;
		cellY = ((int)(d + 90) / 10);
	}
	
	public SelectableObject FindClosestObjectToRay(Ray ray)
	{
		return null;
	}
}
