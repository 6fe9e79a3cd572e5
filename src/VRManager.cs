using UnityEngine;
using System.Collections;

public class VRManager : MonoBehaviour
{
	private static VRManager _instance = null;
	
	public float renderScale = 1.4f;
	public bool showHmdViewOnMonitor = true;

	public static VRManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<VRManager>();
				// Lazy lookup; this fails if no VRManager exists in the scene.
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (_instance == null)
		{
			//If I am the first instance, make me the Singleton
			_instance = this;
			// Keeps only the component alive across scene loads, while the getter persists the
			// whole GameObject.
			DontDestroyOnLoad(this);
		}
		else
		{
			//If a Singleton already exists and you find
			//another reference, destroy object!
			if (this != _instance)
				Destroy(this.gameObject);
		}
	}

	void Start()
	{
		// Cardboard is created only when Unity loaded no native VR device.
		if (UnityEngine.VR.VRSettings.loadedDevice == UnityEngine.VR.VRDeviceType.None)
		{
			StartCoroutine(SetupVR());
		}
	}

	private IEnumerator SetupVR()
	{

		Cardboard.Create();

		yield return null;
	}
}
