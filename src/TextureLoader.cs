/*
 * Loads an asset from Resources asynchronously, sets it as the main texture of this object's
 * shared material, and reports completion through isLoaded.
 */
using UnityEngine;
using System.Collections;

public class TextureLoader : MonoBehaviour {

		private string msFilepath;
		private int miPriority;
		private bool mbIsLoaded;

		public bool isLoaded {
				get{ return mbIsLoaded; }
		}

		// Use this for initialization
		void Start () {
				mbIsLoaded = false;
		}

		public void LoadTexture(string filepath, int priority = 1) {
				msFilepath = filepath;
				miPriority = priority;
				StartCoroutine (loadTexture());
		}

		// Update is called once per frame
		void Update () {
		
		}

		IEnumerator loadTexture() {

				ResourceRequest lRequest = Resources.LoadAsync (msFilepath);
				lRequest.priority = miPriority;

				yield return lRequest;

				MeshRenderer lMeshRenderer = GetComponent<MeshRenderer>();
				// An asset that is not a Texture becomes null here. Changing sharedMaterial
				// affects every renderer that uses that material.
				lMeshRenderer.sharedMaterial.mainTexture = lRequest.asset as Texture;

				mbIsLoaded = true;
		}

}
