/*
 * Turns one Cardboard SDK flag into InputButton down/up state. The constructor picks which flag:
 * the trigger or the tilt. Update, called once per frame, polls that flag.
 */
using UnityEngine;

public class CardboardButton : InputButton
{
    public enum InputType
    {
        Trigger,
        Tilt
    }

    private InputType meType;

    public CardboardButton(InputType leType)
    {
        Debug.Log("CardboardButton");
        meType = leType;
    }

    public override void Update()
    {
        switch(meType)
        {
            case InputType.Trigger:
                // The up state is derived from the previous frame's down value, so it must be set
                // before mbIsDown is overwritten below. An up is reported on every frame that
                // follows a frame in which the flag was set.
                mbIsUp = false;
                if(mbIsDown)
                {
                    mbIsUp = true;
                }
                mbIsDown = Cardboard.SDK.Triggered;
                if(mbIsDown)
                {
                    Debug.Log("CARDBOARD DOWN TRIGGERED");
                }
                if(mbIsUp)
                {
                    Debug.Log("CARDBOARD UP TRIGGERED");
                }
            break;

            case InputType.Tilt:
                // Same down-then-up sequence as the trigger case, driven by the tilt flag instead.
                mbIsUp = false;
                if (mbIsDown)
                {
                    mbIsUp = true;
                }
                mbIsDown = Cardboard.SDK.Tilted;
                if (mbIsDown)
                {
                    Debug.Log("CARDBOARD TILT DOWN TRIGGERED");
                }
                if (mbIsUp)
                {
                    Debug.Log("CARDBOARD TILT UP TRIGGERED");
                }
                break;

        }
    }
}
