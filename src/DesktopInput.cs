/*
 * Binds each InputControls value to desktop keys and integer-indexed buttons by filling the base
 * InputResponse's button array in the constructor. Controls with no case here, such as
 * DebugPS4_ToggleScaleMode, are set invalid, so their down, up and pressed queries always read
 * false.
 */
using UnityEngine;

public class DesktopInput : InputResponse
{
    public DesktopInput(InputManager.InputControls control) 
	{
        switch( control )
        {
            case InputManager.InputControls.NavigateForward:
                // Forward has two sources, integer button 0 and joystick button 0.
                // InputResponse.Update ORs their states, so either one fires the control.
                makeButtons(new InputButton[] { new InputButton(0), new InputButton(KeyCode.Joystick1Button0) });
            break;
            
            case InputManager.InputControls.PanView:
                makeButtons(new InputButton[] { new InputButton(1) });
            break;
            
            case InputManager.InputControls.NavigateBackward:
                // Either Escape or joystick button 1 navigates back.
                makeButtons(new InputButton[] { new InputButton(KeyCode.Escape), new InputButton(KeyCode.Joystick1Button1) });
            break;
            
            case InputManager.InputControls.GoHome:
                // Single-key controls use makeButton, which wraps the key in a one-element array.
                // Tour1 to Tour10 map in order to F1 to F10.
                makeButton(KeyCode.H);
            break;

            case InputManager.InputControls.Pause:
                makeButton(KeyCode.P);
            break;

            case InputManager.InputControls.Tour1:
                makeButton(KeyCode.F1);
            break;
            
            case InputManager.InputControls.Tour2:
                makeButton(KeyCode.F2);
            break;
    
            case InputManager.InputControls.Tour3:
                makeButton(KeyCode.F3);
            break;
    
            case InputManager.InputControls.Tour4:
                makeButton(KeyCode.F4);
            break;

            case InputManager.InputControls.Tour5:
                makeButton(KeyCode.F5);
            break;

            case InputManager.InputControls.Tour6:
                makeButton(KeyCode.F6);
            break;
            
            case InputManager.InputControls.Tour7:
                makeButton(KeyCode.F7);
            break;
            
            case InputManager.InputControls.Tour8:
                makeButton(KeyCode.F8);
            break;
            
            case InputManager.InputControls.Tour9:
                makeButton(KeyCode.F9);
            break;

            case InputManager.InputControls.Tour10:
                makeButton(KeyCode.F10);
            break;

            default:
                // setInvalid logs an error and clears the valid flag. No later call in these
                // classes sets the flag again.
                setInvalid();
            break;
        }
	}
}
