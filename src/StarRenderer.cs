/*
 * Turns star and planet data into two sprite meshes parented under this object. Start creates one
 * child object per mesh, each with its own material, and Update copies aspect ratio, sprite size,
 * twinkle and exposure settings onto both materials every frame. Stars are fed in once through
 * AddStar and then BuildStars. Planets follow a per-frame cycle: ClearPlanets, then AddPlanet for
 * each planet, then BuildPlanets, which pushes static arrays into the planet mesh. The static
 * planetCount setter must run before Start, because Start sizes the planet mesh from it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StarRenderer : MonoBehaviour {

	private const float STAR_BRIGHTEST_APPMAG = -1.46f;
	private const float BRIGHTEST_MAGNITUDE_FOR_SPRITE = -4f;
	/// <summary>
	/// 6000 stars give 24000 vertices, which stays within the 65535 limit of the mesh's default
	/// 16-bit indices.
	/// </summary>
	private const int MAX_RENDERABLE_STARS = 6000;
	
	private const float STAR_DISTANCE_MAX = 999f;
	private const float STAR_DISTANCE_MULIPLIER = 1f;

	public float starDistanceMin = 20f;
	public float starRenderSizeMin = 0.001f;
	public float starRenderSizeMax = 0.06f;
	public float starTwinkleSpeed = 1.8f;
	public float starTwinkleAmplitude = 0.1f;

	public Material starMaterial;
	public Material planetMaterial;

	public CameraWrapper cameraWrapper;

	private GameObject mStarsGameObject;
	private GameObject mPlanetsGameObject;

	private GameObject[] maStarRenderableGameObects;

	private StarsMesh mStarsMesh;
	private StarsMesh mPlanetsMesh;
	private StarsMesh[] maStarMeshes;

	private static float sfStarDistanceMin;
	private float mfStarRenderDistanceMax;

	private static int siPlanetCount;

	private Material[] maMaterials;

	private HDRProperties mHDRProperties;

	
	/// <summary>
	/// getColorValueFromSpectrum gives each letter a colour value that falls by 1/11 per position,
	/// starting from 1 for 'O'.
	/// </summary>
	private char[] chars = new char[] { 'O', 'B', 'A', 'F', 'G', 'K', 'M', 'S', 'C', 'N', 'W' };
	
	private static bool sbTwinkle = true;


	private Dictionary<char, float> colorValueDictionary;
	
	public static bool twinkle 
	{
		set 
		{
			sbTwinkle = value;
		}
	}
	
	/// <summary>
	/// Reallocates both static planet arrays and drops their contents. The count also fixes the
	/// planet mesh size when Start runs, so set it first.
	/// </summary>
	public static int planetCount
	{
		set
		{
			siPlanetCount = value;
			saPlanetPositions = new Vector3[siPlanetCount];
			saPlanetBrightnessAndColor = new Vector2[siPlanetCount];
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		sfStarDistanceMin = starDistanceMin;
		
		mStarsGameObject = new GameObject("Stars Renderable");
		mPlanetsGameObject = new GameObject("Planets Renderable");
		maStarRenderableGameObects = new GameObject[] { mStarsGameObject, mPlanetsGameObject };
		
		mStarsGameObject.transform.parent = transform;
		mPlanetsGameObject.transform.parent = transform;
		
		mStarsMesh = new StarsMesh( MAX_RENDERABLE_STARS, false);
		// The planet mesh is fixed-size: its vertex arrays are allocated once from siPlanetCount
		// and refilled by BuildPlanets.
		mPlanetsMesh = new StarsMesh( siPlanetCount, true);
		maStarMeshes = new StarsMesh[] { mStarsMesh, mPlanetsMesh };
		
		maMaterials = new Material[] { starMaterial, planetMaterial };
		
		for (int i = 0; i < maStarRenderableGameObects.Length; ++i)
		{
			MeshFilter meshFilter = maStarRenderableGameObects[i].AddComponent<MeshFilter>();
			meshFilter.mesh = maStarMeshes[i].mesh;
			
			MeshRenderer renderer = maStarRenderableGameObects[i].AddComponent<MeshRenderer>();
			renderer.receiveShadows = renderer.useLightProbes = false;
			renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			renderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
			
			renderer.sharedMaterial = maMaterials[i];
		}
		
		mHDRProperties = new HDRProperties( 0.2f, 1f, "exposure");
		miPlanetIndexCache = 0;

	}
	
	// Update is called once per frame
	void Update ()
	{
		float aspectRatio = cameraWrapper.aspectRatio;
		for (int i = 0; i < 2; ++i)
		{
			maMaterials[i].SetFloat ( "aspectRatio", aspectRatio);
			maMaterials[i].SetFloat ( "minSpriteSize", starRenderSizeMin);
			maMaterials[i].SetFloat ( "spriteSizeRange", starRenderSizeMax - starRenderSizeMin);
			maMaterials[i].SetFloat ( "twinkleSpeed", starTwinkleSpeed);
			// A zero amplitude turns twinkling off and leaves the speed setting unchanged.
			maMaterials[i].SetFloat ( "twinkleAmplitude", sbTwinkle ? starTwinkleAmplitude : 0f);
			
			mHDRProperties.SetMaterialExposure( maMaterials[i] );
		}
		
		SystemScaleManager.SetMaterialProperties( starMaterial, true) ;
		
		mfStarRenderDistanceMax = SystemScaleManager.distantSystemRange.end;
	}
		
	public void AddStar(ref Star star)
	{

		Vector3 positionNorm = star.position.normalized;
		Vector3 renderPosition = star.position;
			
		star.renderPosition = renderPosition;
		star.brightness = getBrightnessFromAppMag(star.apparentMagnitude);
		mStarsMesh.AddStarRenderable( star.renderPosition, star.brightness, getColorValueFromSpectrum(star.spectrum));
	}
	
	public void ClearPlanets()
	{
		miPlanetIndex = 0;
	}
	
	/// <summary>
	/// Call this only between ClearPlanets and BuildPlanets, and at most planetCount times, because
	/// each call takes the next slot of the static arrays. The sprite is pulled back along the
	/// camera ray by planet.size.x, toward the viewer. The returned brightness is the value before
	/// brightnessMultiplier is applied.
	/// </summary>
	public float AddPlanet(Planets.Planet planet, float brightnessMultiplier)
	{
		float brightness = getBrightnessFromAppMag(planet.appMag);
		
		int planetIdx = miPlanetIndex++;
		
		saPlanetPositions[ planetIdx ] = planet.selectablePosition - cameraWrapper.ray.direction.normalized * planet.size.x;

		float finalBrightness = brightness * brightnessMultiplier;
		
		saPlanetBrightnessAndColor[ planetIdx ].Set( finalBrightness, planet.colorValue);

		return brightness;
	}
	
	public void BuildStars()
	{
		mStarsMesh.BuildMesh();
	}

	private int miPlanetIndex;
	private int miPlanetIndexCache;
	private static Vector3[] saPlanetPositions;
	private static Vector2[] saPlanetBrightnessAndColor;
	
	public void BuildPlanets()
	{
		// Slots used in the last build but not in this one get zero brightness, so dropped planets
		// vanish. For example, 5 planets before and 3 now zeroes slots 3 and 4.
		if (miPlanetIndex < miPlanetIndexCache)
		{
			for (int i = miPlanetIndex; i < miPlanetIndexCache; ++i)
			{
				saPlanetBrightnessAndColor[i].Set( 0f, 0f);
			}
		}
		
		mPlanetsMesh.SetArrays( ref saPlanetPositions, ref saPlanetBrightnessAndColor);
		miPlanetIndexCache = miPlanetIndex;
	}
	
	public float starRenderDistanceMax
	{
		get
		{
			return mfStarRenderDistanceMax;
		}
	}
	
	/// <summary>
	/// Maps magnitude linearly onto 0..1 between -4 (brightest) and the instrument's magLimit,
	/// where a lower magnitude is brighter. With magLimit 6 the range is 10, so -1.46 gives 1 -
	/// 2.54/10 = 0.746. A magnitude of 6 or fainter gives 0, and -4 or brighter gives 1.
	/// </summary>
	private float getBrightnessFromAppMag(float appMag)
	{
		Optics.Instrument instrument = Optics.CurrentInstrument;
		
		float appMagLimit = instrument.magLimit;
		
		float brightness = appMag - BRIGHTEST_MAGNITUDE_FOR_SPRITE;
		float range = (appMagLimit - BRIGHTEST_MAGNITUDE_FOR_SPRITE);
		
		brightness = Mathf.Clamp01( 1f - brightness/range);

		return brightness;
	}
	
	private float getColorValueFromSpectrum(string spectrum)
	{
		// The table is built lazily on first use. With 11 letters the step is 1/11, so 'O' maps to
		// 1, 'G' to 1 - 4/11 ≈ 0.636 and 'W' to 1/11 ≈ 0.091.
		if (colorValueDictionary == null)
		{
			colorValueDictionary = new Dictionary<char, float>();
			float value = 0f;
			float colorIncrement = 1f / chars.Length;
			foreach (char ch in chars)
			{
				colorValueDictionary.Add( ch, 1f - value);
				value += colorIncrement;
			}
		}
		
		char typeChar = 'G'; // default to yellow
		
		if (spectrum != String.Empty)
		{
			typeChar = spectrum[0];
			if (colorValueDictionary.ContainsKey(typeChar) == false && spectrum.Length > 1)
			{
				// this might be a binary star. Use the second character instead. ex."O5+O" instead of "B2+B"
				typeChar = spectrum[ 1];
			}
		}

		return colorValueDictionary[ typeChar];
	}
}
