/// SurfaceSelectionManager
/// 
/// Class encapsulating various needed to compare state of the surface details / labels
/// and act upon UI elements as necessary.

using UnityEngine;

public class SurfaceSelectionManager : MonoBehaviour 
{
	/// <summary>
	/// Seconds of continuous gaze needed to select a new surface detail.
	/// </summary>
	private const float LOOK_DURATION = 0.75f;
	
	private static Planets.SurfaceDetail sSelectedSurfaceDetail = null;			// currently selected label
	private static Planets.SurfaceDetail sSelectedSurfaceDetailCache = null;	// cache of the label at last frame
	private static Planets.SurfaceDetail sLookingAtSurfaceDetail = null;		// currently under cursor label
	private static Planets.SurfaceDetail sLookingAtSurfaceDetailCache = null;	// cache of the above label at last frame
	private float mfNewLookStartTimer = 0;
	
	void Start () 
	{
	}

	public static Planets.SurfaceDetail lookingAtSurfaceDetail
	{ set { sLookingAtSurfaceDetail = value; } }
	
	// Update is called once per frame
	void Update () 
	{
		// If prefs not set, destroy surface labels, and ensure there is no 
		// current surface detail selection
		bool bDisableItems = false;
		if (!PreferencesManager.GetBool(PreferenceNames.SurfaceDetailsEnabled) || StateManager.state != StateManager.AppState.ExploringPlanet)
		{
			bDisableItems = true;
		}
		
		if (StateManager.currentPlanet == null || !StateManager.currentPlanet.hasSurfaceDetails)
		{
			bDisableItems = true;
		}
		
		if (bDisableItems)
		{
			sSelectedSurfaceDetail = null;
			UserInterface.SurfaceLabelManager.SetSelectionRingProperties(false, null);
			return;
		}
		
		// look for changes.
		if (sLookingAtSurfaceDetail != sLookingAtSurfaceDetailCache)
		{
			if (sLookingAtSurfaceDetailCache == null)
			{
				// Coming from no target, the gaze selects at once with no countdown.
				sSelectedSurfaceDetail = sLookingAtSurfaceDetail;	// Immediately select if look label was enpty
			}
			else
			{
				// Moving from one target to another restarts the countdown; the spinner fills over
				// LOOK_DURATION, for example 0.375 s gives progress 0.5.
				mfNewLookStartTimer = Time.time;									// Otherwise, wait until timer has exceeded timeout
				UserInterface.SurfaceLabelManager.SetSelectionRingProperties(true, sLookingAtSurfaceDetail);
			}
		}
		UserInterface.SurfaceLabelManager.SetSelectedLabelHighlighted(sLookingAtSurfaceDetail == sSelectedSurfaceDetail);

		// update the progress spinner
		float duration = Time.time - mfNewLookStartTimer;
		UserInterface.SurfaceLabelManager.surfaceCircleSelector.progress = Mathf.Clamp01(duration / LOOK_DURATION);
		
		// Once the spinner is complete, select the label
		if (duration >= LOOK_DURATION)
		{
			sSelectedSurfaceDetail = sLookingAtSurfaceDetail;
			UserInterface.SurfaceLabelManager.SetSelectionRingProperties(false, null);
		}
		
		// When selected detail changes, update readout words
		if (sSelectedSurfaceDetail != sSelectedSurfaceDetailCache)
		{
			UserInterface.SurfaceLabelManager.SetSelectedLabel(sSelectedSurfaceDetail);
		}
		
		// Cache
		sSelectedSurfaceDetailCache = sSelectedSurfaceDetail;
		sLookingAtSurfaceDetailCache = sLookingAtSurfaceDetail;
	}
}
