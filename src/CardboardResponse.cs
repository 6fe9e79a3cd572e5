/*
 * Builds a MobileInput for a control. For NavigateForward only, it then replaces the buttons that
 * the base constructor created; any other control keeps the base constructor's binding and
 * validity.
 */
using System;
using UnityEngine;

public class CardboardResponse : MobileInput
{
    public CardboardResponse(InputManager.InputControls control) : base(control)
    {
        Debug.Log("CardboardResponse...");

        switch (control)
        {
            case InputManager.InputControls.NavigateForward:
                mbIsValid = true;
                // The replacement array gives three sources for forward: the Cardboard trigger,
                // integer button 0 and joystick button 0. InputResponse.Update ORs them together.
                Array.Clear(maInputButtons, 0, maInputButtons.Length);
                maInputButtons = new InputButton[] { new CardboardButton( CardboardButton.InputType.Trigger), new InputButton(0), new InputButton(KeyCode.Joystick1Button0) };
                Debug.Log("cardboard VALID");
                break;

            default:
                Debug.Log(mbIsValid ? "mobile control VALID" : "INVALID");
                break;
        }

    }
}
