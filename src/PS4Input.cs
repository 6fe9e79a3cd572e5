/*
 * PS4 bindings: forward is joystick button 0, back is button 1, and the scale-mode debug toggle is
 * button 2. Every other control is set invalid, including PanView, GoHome, Pause and the tours.
 */
using UnityEngine;

public class PS4Input : InputResponse
{
    public PS4Input(InputManager.InputControls control)
    {
        switch (control)
        {
            case InputManager.InputControls.NavigateForward:
                makeButton(KeyCode.Joystick1Button0);
            break;

            case InputManager.InputControls.NavigateBackward:
                makeButton(KeyCode.Joystick1Button1);
            break;

            case InputManager.InputControls.DebugPS4_ToggleScaleMode:
                makeButton(KeyCode.Joystick1Button2);
            break;

            default:
               setInvalid();
            break;
        }
    }
}
