using System.Collections.Generic;
using UnityEngine;

// is attached to SCMain which is loaded in first LEVEL01_SCMain scene
// responsible for recording player input and controlling the camera position

public class InputManager : MonoBehaviour 
{
	// Do not re-arrange the enums. It is important that the order
	// and values remain the same as they map to an index in maInputResponders
	public enum InputControls
	{
		NavigateForward,
		PanView,
		NavigateBackward,
		GoHome,
		Pause,
		Tour1,
		Tour2,
		Tour3,
		Tour4,
		Tour5,
		Tour6,
		Tour7,
		Tour8,
		Tour9,
		Tour10,
        DebugPS4_ToggleScaleMode
	}

    /// <summary>
    /// Inertia keeps 92% of itself each frame, so after 10 frames about 43% is left.
    /// </summary>
    private const float SCROLL_INERTIA_MULTIPLIER = 0.92f;
	private const float MIN_TOUCH_DEGREES_MAGNITUDE = 0.5f;
	private const int TOUR_BUTTONS_COUNT = 10;
	private const float LONG_BACK_DOWN_DURATION = 0.75f;

    public CameraWrapper cameraWrapper;


    private Vector2 mvDragPositionCache;
    private Vector2 mvDragDelta;
    private Vector2 mvDragInertia;
    private bool mbIsTapValid;
    private bool mbIsDragging;
    private int miButtonScrolling;
    /// <summary>
    /// One entry per drag button, 0 for navigate forward and 1 for pan; entries are cleared at the
    /// end of each Update.
    /// </summary>
    private bool[] mbSimulateButtonUp = new bool[2];
	private float mfBackDownTime;
	private bool mbBackIsValid;
	private bool mbBackIsDown;
	
    private static bool sbIgnoreClickThisFrame;
    private static bool mbNavForwardTriggered = false;

	// Explicitly assign variable names to the input responses so it's easier to understand what's going on
	// than if we just used an array
	private List<InputResponse> maInputResponders;
	private static InputResponse mNavigateForwardResponse;
	private static InputResponse mPanViewResponse;
	private static InputResponse mNavigateBackwardResponse;
	private static InputResponse mGoHomeResponse;
	private static InputResponse mPauseResponse;
	private static InputResponse[] maTourResponders;
    private static InputResponse mDebugScaleModeResponders;

    private static Vector2 svMousePosition;

    public static bool IsNavForwardPressed()
    {
        return mbNavForwardTriggered;
    }

    public static void IgnoreClickThisFrame()
    {
        sbIgnoreClickThisFrame = true;
    }

    InputResponse createInputComponent(InputControls control)
    {
        InputResponse res;
        // PlayStation is checked first, then Cardboard, and mobile only after Cardboard, since
        // Cardboard is handled by its own type built on the mobile one.
        if (Platform.isPlaystation)
        {
            res = new PS4Input(control);
        }
        else if(Platform.isCardboardVR)
        {
            res = new CardboardResponse(control);
        }
		else if( Platform.isMobile )
		{
		    res = new MobileInput(control);
		}
        else
        {
            res = new DesktopInput(control);
        }
        // Every response is registered so that Update refreshes all of them once per frame.
        maInputResponders.Add(res);
        return res;
    }
        
	void Start()
	{
        miButtonScrolling = 0;
        mbIsDragging = false;
        maInputResponders = new List<InputResponse>();

        mNavigateForwardResponse = createInputComponent( InputControls.NavigateForward );
        mPanViewResponse = createInputComponent( InputControls.PanView );
        mNavigateBackwardResponse = createInputComponent( InputControls.NavigateBackward );
        mGoHomeResponse = createInputComponent( InputControls.GoHome );
        mPauseResponse = createInputComponent( InputControls.Pause );
        maTourResponders = new InputResponse[TOUR_BUTTONS_COUNT];
		for( int i = 0; i < TOUR_BUTTONS_COUNT; i++ )
		{
            // The tours are created in enum order from Tour1, so tour array index i matches
            // (Tours)i when a tour is played.
            maTourResponders[i] = createInputComponent( InputControls.Tour1 + i );
		}
        sbIgnoreClickThisFrame = false;

        mDebugScaleModeResponders = createInputComponent( InputControls.DebugPS4_ToggleScaleMode );
    }

    // HACK: Called from the VR UI hit source to fire off a simulated button up
    // using the last recorded mouse press postion to mimic what would happen on an actual mouse up.
    public void SimulateButtonUp( int index )
    {
        mbSimulateButtonUp[index] = true;
        mbIsTapValid = true;
    }
	
	void Update()
	{
        // Reset every frame, so IsNavForwardPressed is true only on the frame a tap was accepted.
        mbNavForwardTriggered = false;
 
        svMousePosition = Input.mousePosition;

		// Responses must be updated before updateInput reads their down, up and pressed states.
		foreach(InputResponse ir in maInputResponders)
		{
			ir.Update();
		}

        updateInput();

        if( !Platform.isVR )
        {
            cameraWrapper.Zoom(Input.GetAxis("Mouse ScrollWheel"), cameraWrapper.ScreenToViewportPoint(svMousePosition));
        }

        // even with mouse/touch released, continue the pan with inertia
        if (!mbIsDragging)
        {
            // Inertia decays while no drag is held, so a released drag keeps rotating and slows
            // down.
            mvDragInertia *= SCROLL_INERTIA_MULTIPLIER;
            cameraWrapper.Rotate(mvDragInertia, miButtonScrolling);
        }

        // unset all simulated button ups
        for (int i = 0; i < 2; ++i)
        {
            mbSimulateButtonUp[i] = false;
        }
    }

	/// <summary>
	/// A back press shorter than LONG_BACK_DOWN_DURATION navigates back on release; a longer hold
	/// cancels that, and on VR opens the global menu.
	/// </summary>
	private void updateBack()
	{
        if (mNavigateBackwardResponse.isDown)
		{
            mfBackDownTime = Time.time;
            mbBackIsValid = true;
			mbBackIsDown = true;
		}

		if( mbBackIsDown && mbBackIsValid )
		{
			float elapsedTime = Time.time - mfBackDownTime;
			if( elapsedTime > LONG_BACK_DOWN_DURATION )
			{
				Debug.Log("Long BACK down");
				mbBackIsValid = false;

				if( Platform.isVR )
				{
					mbBackIsDown = false;
                    OVRManager.PlatformUIGlobalMenu();
                }
			}
		}

        if (mNavigateBackwardResponse.isUp)
		{
			mbBackIsDown = false;
            // mbBackIsValid is cleared by a long hold, so releasing after one does not also
            // navigate back.
            if(StateManager.isInteractive && mbBackIsValid)
            {
                AudioManager.PlayAudioClip(AudioManager.AudioClips.TapBack, AudioManager.AudioSources.UI, 1.0f);
                StateManager.NavigateBack();
            }
            mbBackIsValid = false;
		}
	}

	private void updateInput()
	{
        // Back is handled before the VR non-interactive early return, so it still works while
        // other input is ignored.
        updateBack();

		// VR Ignore user input while no transition of state is likely
		if ( Platform.isVR && !StateManager.isInteractive )
		{
			return;
		}

        // cache camera drag position
        if (mPanViewResponse.isDown)
        {
            mvDragPositionCache = svMousePosition;
        }

        // if the mouse or touch was just released
        if ((mNavigateForwardResponse.isUp || mbSimulateButtonUp[0]) && !sbIgnoreClickThisFrame )
        {
            // if the mouse up was within tap time constraints
            if (mbIsTapValid)
            {
				if( !StateManager.isVRMenuActive )
				{
					Debug.Log("No VR Menu");
					SelectionManager.TapAtPosition(svMousePosition); 
				}
				else
				{
					Debug.Log("VR Menu");
					VrMenuController.SetHasTapped();
				}
				mvDragInertia = Vector2.zero;
                mbIsTapValid = false;
                mbNavForwardTriggered = true;
            }
            mvDragDelta = Vector2.zero;
            mbIsDragging = false;
        }
        // if the mouse or touch was just pressed
        else if (mNavigateForwardResponse.isDown)
        {
            // note that a click is down
            if (StateManager.isInteractive)
            {
                mbIsTapValid = true;
            }
            // cache drag position
            mvDragPositionCache = svMousePosition;
        }

        if( Platform.isMobile )
        {
            cameraWrapper.Rotate(new Vector2(Input.GetAxis("Oculus_GearVR_LThumbstickX"), Input.GetAxis("Oculus_GearVR_LThumbstickY")), 0);
        }
        if (Platform.isPlaystation)
        {
            if (SystemScaleManager.DebugIsInEditMode)
            {
                float verticalAxis = Input.GetAxis("Vertical");
                float verticalAxis2 = Input.GetAxis("Vertical2");
                if (verticalAxis != 0.0f || verticalAxis2 != 0.0f)
                {
                    SystemScaleManager.DebugShiftCurrentScale(verticalAxis, verticalAxis2);
                }
            }
            else
            {
                cameraWrapper.Rotate(new Vector2(Input.GetAxis("Horizontal2"), Input.GetAxis("Vertical2")), 0);
            }
        }
        else if (mNavigateForwardResponse.isPressed || (mPanViewResponse.isPressed && !mNavigateForwardResponse.isUp && !mPanViewResponse.isUp))
        {
            int buttonIndexMoving = mNavigateForwardResponse.isPressed ? 0 : 1;

            Vector2 mouseScreenDelta = svMousePosition - mvDragPositionCache;	// mouse position delta in screen space
            
            // VR: Invert drag delta? Why do we need to do this on mobile vs mobile cardboard, but not on the PC? (different aspect ratio between??)
            if (!Platform.isVR)
            {
                mouseScreenDelta.y = -mouseScreenDelta.y;
            }
            
            // Both ends of the drag go through viewport space, so the rotation follows the camera
            // projection rather than raw pixels.
            Vector2 minX = cameraWrapper.ScreenToViewportPoint(svMousePosition - mouseScreenDelta);
            Vector2 maxX = cameraWrapper.ScreenToViewportPoint(svMousePosition);
            Vector2 diffX = maxX - minX;	// to minimize aberration of rotation
            float screenAspect = (float)Screen.width / Screen.height;
            // Dividing the vertical part by the aspect ratio and scaling by the vertical field of
            // view turns viewport movement into degrees.
            mvDragDelta = new Vector2(-diffX.x, diffX.y / screenAspect) * cameraWrapper.verticalFOV * 2.0f;

            // VR: When rotating move the camera only a fraction of the way, so that if we stop moving quickly the camera keeps rotating
            if (Platform.isVR)
            {
                mvDragInertia += mvDragDelta * 0.1f;
            }
            else
            {
                mvDragInertia = mvDragDelta;
            }

            // store magnitude
                float magnitude = mvDragDelta.magnitude;
            // if the touch is moving before touch is released: tap is invalid
            if ((Platform.isMobile && magnitude > MIN_TOUCH_DEGREES_MAGNITUDE) ||
                (!Platform.isMobile && magnitude > 0))
            {
                mbIsTapValid = false;
                miButtonScrolling = buttonIndexMoving;
                if (!Platform.isVR)
                {
                    mbIsDragging = true;
                    cameraWrapper.Rotate(mvDragDelta, miButtonScrolling);
                    mvDragDelta = Vector2.zero;
                }
            }
            // The cache is moved to the current position, so the next frame measures only the new
            // movement.
            mvDragPositionCache = svMousePosition;
        }

        #region Novelty inputs
        if (mPauseResponse.isUp)
        {
            Debug.Break();
        }

        if (mGoHomeResponse.isUp)
        {
            StateManager.GoHome();
        }

        if (mDebugScaleModeResponders.isUp)
        {
            SystemScaleManager.DebugAdvanceEditScaleMode();
        }

        // Tours only start while the state is interactive.
        if (StateManager.isInteractive)
        {
            for (int i = 0; i < TOUR_BUTTONS_COUNT; i++)
            {
                if (maTourResponders[i].isUp)
                {
                    Tours tour = (Tours)i;
                    StateManager.PlayTour(tour);
                }
            }
        }
        // Cleared at the end of the frame, so IgnoreClickThisFrame affects just one release.
        sbIgnoreClickThisFrame = false;

        #endregion
    }
}
