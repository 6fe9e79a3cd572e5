using UnityEngine;
using System.Collections;
using UserInterface;
using UserInterface.ActionMenu.ActionItems;

/// <summary>
/// Static facade over a single scene instance; the static members assume Start has run and set
/// sInstance before any other script calls them.
/// </summary>
public class StateManager : MonoBehaviour
{
	private static AppState seAppState = AppState.NoState;
	private static AppState seNextAppState = AppState.NoState;
	private static Planets.Planet sPreviousPlanet = null;
	private static Planets.Planet sCurrentPlanet = null;
	private static StateManager sInstance = null;
	private static Planets.Planet sDestinationPlanet = null; // destination planet of camera
	
	private static Bookmark sHomeBookmark = null;
	private static Bookmark sPreTourBookmark = null;
	
	private static bool sbIsNavigatingBack = false;
	
	public TitleController titleController = null;
	private Interactivity mInteractivity;
	
	public SpeedStreaks speedStreaks;

	public GameObject VRMenuGameObject;

	public enum AppState : int
	{
		NoState = 0,
		SkyView,
		Flying,
		ExploringSystem,
		ExploringPlanet,
		TourMode,
		ActionMenu,
		SettingsMenu,
	}

	// Use this for initialization
	void Start()
	{
		if (titleController == null)
			Debug.LogError("TitleController must not be null");
		
		sInstance = this;
		bool bBeginOnVRMenu = Platform.isVR;
		// The VR flag is overwritten, so startup always enters ExploringSystem at Earth and the
		// SkyView branch is never taken here.
		bBeginOnVRMenu = true;

		mInteractivity = new Interactivity();
		// Interactivity stays off until the title animation has played for its full duration.
		mInteractivity.enabled = false;

		if (bBeginOnVRMenu)
			setState(AppState.ExploringSystem, Planets.Planets.GetPlanet(Planets.Names.Earth), Tours.None);
		else
			setState(AppState.SkyView, null, Tours.None);
		
		if (titleController != null)
			StartCoroutine(titleInteractivity());
		
		speedStreaks.gameObject.SetActive(false);
		
		sbOrbitAroundPlanetEnabled = false;
	}
	
	private IEnumerator titleInteractivity()
	{
		yield return new WaitForSeconds(titleController.animationDuration);
		mInteractivity.enabled = true;
	}
		
	public static AppState state
	{
		get { return seAppState; }
	}
	
	private static AppState seCachedState = AppState.SkyView;
	public static AppState cachedState
	{
		get { return seCachedState; }
	}
	public static AppState nextState
	{
		get { return seNextAppState; }
	}

	public static Planets.Planet currentPlanet
	{
		get { return sCurrentPlanet; }
		// Assigning the planet moves the system retain: the new system is retained before the old
		// one is released, and only when the system actually changes, so moving between bodies of
		// one system keeps a single retain.
		set
		{
			// If no change to planet, do nothing
			if (value == sCurrentPlanet)
				return;
			
			bool bRetainedNewSystem = false;
			
			// Determine whether to retain new & release old planet system
			if (value != null)
			{
				if (sCurrentPlanet != null)
				{
					if (sCurrentPlanet.system != value.system)
						bRetainedNewSystem = true;
				}
				else
					bRetainedNewSystem = true;
			}

			sPreviousPlanet = sCurrentPlanet;
			sCurrentPlanet = value;

			if (bRetainedNewSystem)
			{
				Debug.Log ("Retaining " + sCurrentPlanet.name + " system");
				sCurrentPlanet.RetainSystemGameObjects(true);
				
				// Release older planet's system
				if (sPreviousPlanet != null)
				{
					Debug.Log ("Removing retain on " + sPreviousPlanet.name + " system");
					sPreviousPlanet.RetainSystemGameObjects(false);
				}					
			}
		}
	}
	public static Planets.Planet destinationPlanet
	{
		get { return sDestinationPlanet; }
	}
	
	public static bool isExploringInSpace
	{
		get { return seAppState == AppState.ExploringSystem || seAppState == AppState.ExploringPlanet; }
	}
	public static bool isOnEarth
	{
		// Reads sCurrentPlanet without a null check; TourMode sets it to null, so this relies on
		// the state not being SkyView at that time.
		get { return seAppState == AppState.SkyView && sCurrentPlanet.ename == Planets.Names.Earth; }
	}
	public static bool isLeavingEarth
	{
		get { return seAppState == AppState.Flying && seCachedState == AppState.SkyView; } 
	}
	public static bool isFlyingToSolarSystemView
	{
		// sDestinationPlanet is only assigned in the Flying transition; before the first flight
		// this dereferences null if the next state is ExploringSystem.
		get { return seNextAppState == AppState.ExploringSystem && sDestinationPlanet.ename == Planets.Names.Sun; }
	}
	
	public static Planets.Planet previousPlanet
	{
		get { return sPreviousPlanet; }
	}
	
	public static bool isNavigatingBack
	{
		get { return sbIsNavigatingBack; }
	}

	public static bool isInteractive
	{
		get { return sInstance.mInteractivity.enabled; }
	}
	
	// Update is called once per frame
	void Update()
	{
		switch(seAppState)
		{
			case AppState.Flying:
				// A flight runs as a loaded tour, so the flight is over once the tour manager
				// reports it stopped.
				if (TourManager.isLastTourAtEnd)
				{
					Debug.Log("Tour ended");
					// seNextAppState was chosen when the flight began; passing a null object is
					// fine because arriving from Flying takes the planet from the fly-to
					// controller.
					setState(seNextAppState, null, Tours.None);
					sbIsNavigatingBack = false;
					mInteractivity.enabled = true;
					sInstance.speedStreaks.gameObject.SetActive(false);
				}
				break;
			
			case AppState.TourMode: // Return to the cached state (one we left)
				if (TourManager.isLastTourAtEnd)
				{
					// Restore state prior to tour (must precede setState, which reads the planet it
					// brings back)
					sPreTourBookmark.Restore();
					sPreTourBookmark = null;
					
					// Returns to the state the tour was started from; setState also overwrites
					// seCachedState with TourMode.
					setState(seCachedState, null, Tours.None);
					TimeManager.useTourTime = false; // return to normal time
					
					mInteractivity.enabled = true;
				}
				break;
			
			case AppState.ExploringPlanet:
				break;
		}

		// seCachedState only changes inside setState, so this holds every frame after any
		// transition and keeps twinkle in step with the current state.
		if (seCachedState != seAppState)
		{
			bool twinkle = (seAppState == AppState.SkyView);
			StarRenderer.twinkle = twinkle;
		}	
	}

	public static bool isVRMenuActive
	{
		get
		{
			return sInstance.VRMenuGameObject.activeInHierarchy;
		}
	}
	
	public static void GoHome()
	{
		setState(AppState.SkyView, null, Tours.None);	
	}
	
	public static void NavigateBack()
	{
		if (isVRMenuActive)
		{
			Debug.Log("Navigating BACK from VR Menu");
			sInstance.VRMenuGameObject.SetActive(false);
			return;
		}
		
		switch(seAppState)
		{
			case AppState.ExploringPlanet:
			{
				// The destination is the parent if we selected a satellite or a star
				Planets.Planet destination = sCurrentPlanet.isPlanet || sCurrentPlanet.type == BodyTypes.Star ? sCurrentPlanet : sCurrentPlanet.parent;
				if (destination == null)
					Debug.Log("Trying to fly to a null destination");
				sbIsNavigatingBack = true;
				FlyToObject(destination, true);
				break;
			}
			
			case AppState.ExploringSystem:
			{
				// Back from the sun's system leaves space for the sky view; from any other system
				// it flies back to the sun first.
				if (sCurrentPlanet == Planets.Planets.sun)
					GoHome();
				else
				{
					sbIsNavigatingBack = true;
					FlyToObject(Planets.Planets.sun, true);
				}
				break;
			}
			
			case AppState.SkyView:
			{
				if (Platform.isVR)
				{
					OVRManager.PlatformUIConfirmQuit();
				}
				
				break;
			}
		}
	}

	public static void PerformActionOnObject(SelectableObjectActions action, SelectableObject selectableObject)
	{
		switch (action)
		{
			case SelectableObjectActions.None:
			default: break;

			case SelectableObjectActions.TravelTo:
				FlyToObject(selectableObject);
				break;

			case SelectableObjectActions.TravelBack:
				FlyToObject(selectableObject, true);
				break;

			case SelectableObjectActions.ActivateSkyView:
				GoHome();
				break;

			case SelectableObjectActions.VRMenu:
				if (!sInstance.VRMenuGameObject.activeInHierarchy)
				{
					sInstance.VRMenuGameObject.SetActive(true);
				}
				break;
			
			case SelectableObjectActions.DataView:
				PreferencesManager.Toggle(PreferenceNames.SurfaceDetailsEnabled);
				Debug.Log("Toggling Data View " + (PreferencesManager.GetBool(PreferenceNames.SurfaceDetailsEnabled) ? "ON" : "OFF"));
				break;
			
			case SelectableObjectActions.OrbitView:
				sbOrbitAroundPlanetEnabled = !sbOrbitAroundPlanetEnabled;
				Debug.Log("Toggling Orbit View " + (sbOrbitAroundPlanetEnabled ? "ON" : "OFF"));
				break;
		}
	}
	
	public static void FlyToObject(SelectableObject flyToObject, bool isNavigatingBack = false)
	{
		if (!(flyToObject is Planets.Planet))
			return;
		setState(AppState.Flying, flyToObject, Tours.None, isNavigatingBack);
	}

	public static void PlayTour(Tours tour)
	{
		setState(AppState.TourMode, null, tour);		
	}
	
	private static bool sbOrbitAroundPlanetEnabled = false;
	public static bool orbitAroundPlanetEnabled
	{
		get { return sbOrbitAroundPlanetEnabled; }
	}
	
	/// <summary>
	/// Setting the current state again does nothing, so transition side effects such as bookmarks
	/// and controllers never run twice.
	/// </summary>
	private static void setState(AppState newState, SelectableObject flyToObject, Tours tourToPlay, bool isNavigatingBack = false)
	{
		if (newState == seAppState)
			return;
		
		sbOrbitAroundPlanetEnabled = false; // Turn off if was on
		
		// Must be cached before seAppState is overwritten, because every branch below tells
		// transitions apart by the state being left.
		seCachedState = seAppState;		// Cache the state to be able to depend on it for later transitions
		CameraWrapper cameraWrapper = CameraWrapper.GetInstance();

		seAppState = newState;
		Debug.Log ("seAppState = " + seAppState);
		
		switch (seAppState)
		{
			case AppState.SkyView:
				// Set current planet to Earth
				if (currentPlanet != null)
					currentPlanet.RetainOrbitLinesForSystem(false);
				currentPlanet = Planets.Planets.GetPlanet(Planets.Names.Earth);
				// Previous and current are made equal so that flight logic comparing them sees no
				// pending planet change.
				sPreviousPlanet = currentPlanet;
				
				cameraWrapper.SetControllerToSkyView();	
				
				// Passing the same state as the source and the target gives a fixed scale with no
				// interpolation.
				SystemScaleManager.SetCurrentScale(seAppState, seAppState);
				
				// Sky view transitions:
				
				//	When coming FROM:
				// SkyView		8-limb view doesn't apply
				// ExploringPlanet	Restore bookmark if exists
				// ExploringSystem	Restore bookmark if exists
				// Flying		Turn components back on -- wait till our motion stops
				// TourMode		
				if (seCachedState == AppState.ExploringPlanet ||
				    seCachedState == AppState.ExploringSystem || 
				    seCachedState == AppState.Flying)
				{
					if (sHomeBookmark != null)
					{
						// The bookmark is used once and then cleared, so a later return without a
						// fresh flight from SkyView turns the components back on instead.
						sHomeBookmark.Restore();
						sHomeBookmark = null;
					}
					else
					{
						enableSkyViewComponents(true);
					}
				}
				else if (seCachedState != AppState.NoState && LabelManager.HasLabel(currentPlanet))
				{
					LabelManager.RemoveLabel(currentPlanet);
				}
				
				if (TourManager.isPlaying)
				{
					TourManager.StopTour();
				}
				break;
				
			case AppState.ExploringSystem:
			case AppState.ExploringPlanet:
			{
				// Sky view transitions:
				
				//	When coming FROM:
				// SkyView		Select Planet
				// ExploringPlanet	Select Planet
				// ExploringSystem	Select Planet
				// Flying		
				// TourMode		
				
				// If transitioning from tour, a lot of the cached state is preserved, just leave it alone
				if (seCachedState == AppState.TourMode)
				{
				}
				else if (seCachedState == AppState.Flying)
				{
					// Restore the controller
					FlyToController flyToController = cameraWrapper.flyToController;
					// The fly-to controller must be read before it is removed, because it is the
					// only record of where the flight arrived.
					currentPlanet = (Planets.Planet)flyToController.flyToObject;
					cameraWrapper.RemoveFlyToController();
					
					// Instantiate the anchor controller
					cameraWrapper.anchorController.target = currentPlanet;
					cameraWrapper.anchorController.Initialise(false);
					
					// Since we've arrived at the destination, 
					// Retain the orbit lines: we are inside the system (using our coordinates, it's easy)
					if (seAppState == AppState.ExploringSystem)
					{
						currentPlanet.RetainOrbitLinesForSystem(true);
						
						// If the planet currently has an orbit line, remove it to avoid tessellation.
						// (all other planets of the system have orbit lines but not this one (now that we're here))
						if (OrbitLineManager.HasOrbitLine(currentPlanet))
						{
							OrbitLineManager.RemoveOrbitLine(currentPlanet);
						}

					}
				}
				else
				{
					Debug.Log("Setting state explicitly");
					// Set (duplicate) the state explicitly (in case this was called from outside the state manager
					currentPlanet = flyToObject as Planets.Planet;
					cameraWrapper.SetControllerToAnchor(currentPlanet);
					cameraWrapper.anchorController.target = currentPlanet;
					cameraWrapper.anchorController.Initialise(true);
					enableSkyViewComponents(false);
				}
				
				SystemScaleManager.SetCurrentScale(seAppState, AppState.NoState);
				break;
			}

			case AppState.ActionMenu:
				break;
				
			case AppState.Flying:
			{
				// Sky view transitions:
				
				//	When coming FROM:
				// SkyView		Add home bookmark & Flying controller
				// ExploringPlanet	Flying Controller
				// ExploringSystem	Flying Controller & retain orbit lines for source planet's system
				
				AnchorController sourceAnchorController = null;
				if (seCachedState == AppState.SkyView)
				{
					// Create bookmark of the skyview before transition away 
					sHomeBookmark = new Bookmark();
					
					// Set the anchor controller here to avoid timing issue with turning off components 
					sourceAnchorController = (AnchorController)cameraWrapper.SetControllerToAnchor(currentPlanet);
				}
				else
				{
					sourceAnchorController = cameraWrapper.anchorController;
				}
				
				// FlyToObject passes only planets. If the origin is not one the flight is skipped, but the
				// state stays Flying.
				Planets.Planet originPlanet = (sourceAnchorController.target as Planets.Planet);
				sDestinationPlanet = flyToObject as Planets.Planet;
				if (originPlanet != null &&	sDestinationPlanet != null)
				{
					// When leaving the system, remove the orbit lines: will be re-created when entering a new system
					originPlanet.RetainOrbitLinesForSystem(false);
					
					// Disable (scale translate) default sky view components
					if (seCachedState == AppState.SkyView)
					{
						enableSkyViewComponents(false, 0.25f);
					}
					
					// Determine whether we will likely travel within a system or go outside of it
					switch (seCachedState)
					{
						case AppState.SkyView:
						case AppState.ExploringSystem:
							// Going back always moves up to the system view, even inside the same
							// system.
							if (sDestinationPlanet.system == originPlanet.system && !isNavigatingBack)
								seNextAppState = AppState.ExploringPlanet;
							else
								seNextAppState = AppState.ExploringSystem;
							break;
						
						case AppState.ExploringPlanet:
							// Returning back to the sun
							if (sDestinationPlanet.ename == Planets.Names.Sun && isNavigatingBack)
							{
								seNextAppState = AppState.ExploringSystem;
							}
							else if (sDestinationPlanet.system == originPlanet.system && sDestinationPlanet != originPlanet && !isNavigatingBack)
								seNextAppState = AppState.ExploringPlanet;
							else
							{
								seNextAppState = AppState.ExploringSystem;
								
								// Go up to the parent planet (so it's distance is shown correctly, 
								// but don't do it for the sun which is already a star)
								if (sDestinationPlanet == originPlanet && !sDestinationPlanet.isPlanet)
								{
									sDestinationPlanet = originPlanet.parent;
									flyToObject = sDestinationPlanet;
								}
							}
							break;
					}

					// Interactivity is off for the flight; Update turns it back on when the flight
					// tour ends.
					sInstance.mInteractivity.enabled = false;
					sInstance.speedStreaks.gameObject.SetActive(true);

					// Add the flying controller and calculate the tour
					cameraWrapper.AddFlyToControllerAndCreateTour(flyToObject, seCachedState);

					SystemScaleManager.SetCurrentScale(seAppState, seNextAppState);
					// A flight is tour-driven but keeps real time, unlike PlayTour, which switches
					// to tour time.
					TourManager.StartLoadedTour(false);		// don't use tour time
				}
				break;
			}

			case AppState.TourMode:
			{
				// The bookmark must be taken before the camera offset and planet are cleared so
				// Update can restore the view as it was before the tour.
				sPreTourBookmark = new Bookmark();
				enableSkyViewComponents(false);
				sInstance.mInteractivity.enabled = false;

				currentPlanet = null;				
				cameraWrapper.ResetOffset();
				
				TourManager.PlayTour(tourToPlay);	// use tour time
				break;
			}
		}
		
		AudioManager.SetAmbienceForState(seAppState);
	}

	// Enables / disables sky view components using a consistent transition duration 
	private static void enableSkyViewComponents(bool enable, float duration = 0.0f)
	{
		if (enable)
		{
			PreferencesManager.Implement();
		}
		else
		{
			// GridSphere is only switched off here; turning it on is left to the preferences
			// applied above.
			StaticAccess.SetActive(typeof(GridSphere), enable, 0f);
		}
		StaticAccess.SetActive(typeof(Compass), enable, 0f);
		StaticAccess.SetActive(typeof(Sky), enable, duration);
	}
	
	// Interactivity class
	internal class Interactivity
	{
		/// <summary>
		/// Static storage, so every Interactivity instance shares one flag.
		/// </summary>
		private static bool mbEnabled;

		internal bool enabled
		{
			get { return mbEnabled; }
			set {
				mbEnabled = value;
				// Turning off also drops the current selection and labels, so nothing chosen stays
				// active during flights or tours.
				if (!mbEnabled)
				{
					SelectionManager.ClearSelection();
					LabelManager.RemoveAll();
				}
			}
		}
	}
}
