/*
 * Mobile bindings: forward is integer button 0 or joystick button 0, pan is integer button 1, and
 * back is Escape or joystick button 1. Every other control is set invalid. CardboardResponse runs
 * this constructor as its base, so this switch also decides that class's validity for controls
 * other than NavigateForward.
 */
using UnityEngine;

public class MobileInput : InputResponse
{
    private bool mbIsMouseButton;
    private int miMouseButtonIndex;
    private KeyCode code;


    public MobileInput(InputManager.InputControls control)
    {
        switch (control)
        {
            case InputManager.InputControls.NavigateForward:
                makeButtons(new InputButton[] { new InputButton(0), new InputButton(KeyCode.Joystick1Button0) });
            break;

            case InputManager.InputControls.PanView:
                makeButton(1);
            break;

            case InputManager.InputControls.NavigateBackward:
                makeButtons(new InputButton[] { new InputButton(KeyCode.Escape), new InputButton(KeyCode.Joystick1Button1) });
            break;

            default:
               setInvalid();
            break;
        }
    }
}
