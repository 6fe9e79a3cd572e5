/*
 * Plays camera tours from key-frame data through one scene instance, which the static members
 * reach via sInstance. PlayTour loads a named text resource into the key-frame system and starts
 * it on tour time, while StartLoadedTour starts whatever is already loaded. Update then advances
 * it each frame, moving the camera and feeding tour time, until the data finishes.
 */
using UnityEngine;
using SCKeyFrameSystem;

public class TourManager : MonoBehaviour
{
	public CameraWrapper cameraWrapper;
	
	public bool showPathInEditor = true;

	private KeyFrameSystem mKeyFrameSystem;
	private bool mbIsPlaying;

	private static TourManager sInstance = null;

	// Use this for initialization
	void Start()
	{
		// Every static member dereferences sInstance, so calling one before this Start runs
		// throws.
		sInstance = this;
		mKeyFrameSystem = new KeyFrameSystem();
	}
	
	public static void StartLoadedTour(bool useTourTime)
	{
        TimeManager.useTourTime = useTourTime;
		sInstance.mbIsPlaying = true;
	}

	public static void PlayTour(Tours tour)
	{
		string sTour = tour.ToString();
		Debug.Log("Playing " + sTour + " Tour");
		
		TextAsset tourTA = Resources.Load<TextAsset>("data/Tours/" + sTour);
		string[] data = tourTA.text.Split('\n');

		sInstance.mKeyFrameSystem.LoadData(data);
		StartLoadedTour(true);	// use the tour time for these times
	}

	public static bool isPlaying
	{
		get { return sInstance.mbIsPlaying; }
	}

	public static void StopTour()
	{
		sInstance.mbIsPlaying = false;
	}

	// Update is called once per frame
	void Update()
	{
		float deltaTime = Time.deltaTime;
		if (mbIsPlaying)
		{
            mKeyFrameSystem.UpdateState(deltaTime);
            // Pushed after UpdateState advances, so TimeManager.JulianDate returns this frame's
            // tour time whenever tour time is on.
            TimeManager.tourTime = mKeyFrameSystem.worldTime;
            mKeyFrameSystem.UpdateValues();

            cameraWrapper.positionHeliocentric = mKeyFrameSystem.position;
			if (Platform.isVR)
			{
				cameraWrapper.verticalFOV = 60;
			}
			else
			{
				cameraWrapper.cameraGameObject.transform.localRotation = mKeyFrameSystem.lookAtAngle;
				cameraWrapper.verticalFOV = mKeyFrameSystem.fov;
			}
			
			if (StateManager.state == StateManager.AppState.Flying)
			{
				SystemScaleManager.interpolationValue = mKeyFrameSystem.positionManager.splineProgress;
			}
			
			if (mKeyFrameSystem.isFinished)
			{
				StopTour();
			}
		}
	}

    public static KeyFrameSystem keyFrameSystem
    {
        get { return sInstance.mKeyFrameSystem; }
    }

    public static bool isLastTourAtEnd
    {
        // True whenever nothing is playing, including before any tour has started, not only after
        // one completes.
        get { return sInstance.mbIsPlaying == false; }
    }
}
