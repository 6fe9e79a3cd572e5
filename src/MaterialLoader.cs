/*
 * Loads a material asynchronously from Resources, puts it on this object's MeshRenderer, and then
 * applies any registered mipmap biases to that material's textures. LoadMaterial stores the path
 * and priority and starts the coroutine; a bias must be added before the load finishes for it to
 * be applied.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MaterialLoader : MonoBehaviour 
{
	private string msFilepath;
	private int miPriority;
	private bool mbIsLoaded;

	private List<MipmapBias> maMipmapBiases;

	public bool isLoaded
	{
		get { return mbIsLoaded; }
	}

	// Use this for initialization
	void Start () 
	{
		mbIsLoaded = false;
	}

	internal class MipmapBias
	{
		private string msTextureName;
		private float mfBias;

		internal MipmapBias(string textureName, float bias)
		{
			msTextureName = textureName;
			mfBias = bias;	
		}
	
		internal void SetBiasForMaterial(Material material)
		{
			Texture texture = material.GetTexture(msTextureName);
			// The bias is set on the texture itself, so every material using that texture sees it.
			texture.mipMapBias = mfBias;
		}
	}

	public void LoadMaterial(string filepath, int priority = 1)
	{
		msFilepath = filepath;
		miPriority = priority;

		StartCoroutine(loadMaterial());
	}

	public void AddMipmapBias(string textureName, float bias)
	{
		if (maMipmapBiases == null)
		{
			maMipmapBiases = new List<MipmapBias>();
		}

		maMipmapBiases.Add(new MipmapBias(textureName, bias));
	}

	IEnumerator loadMaterial()
	{
		ResourceRequest request = Resources.LoadAsync(msFilepath);
		request.priority = miPriority;
		
		yield return request;

		MeshRenderer lMeshRenderer = GetComponent<MeshRenderer>();
		// The as-cast gives null when the loaded asset isn't a Material.
		lMeshRenderer.sharedMaterial = request.asset as Material;
		mbIsLoaded = true;

		if (maMipmapBiases != null)
		{
			foreach (MipmapBias mipmapBias in maMipmapBiases)
			{
				mipmapBias.SetBiasForMaterial(lMeshRenderer.sharedMaterial);
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
