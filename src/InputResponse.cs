/*
 * Base class for per-platform input bindings. A subclass constructor either fills maInputButtons
 * through the make helpers or calls setInvalid. Update, called once per frame, polls every button
 * and ORs their down, up and pressed flags into one combined state.
 */
using UnityEngine;

public class InputResponse
{
    private bool mbIsDown;
    private bool mbIsUp;
    private bool mbIsPressed;

	protected InputButton[] maInputButtons;
    protected bool mbIsValid;

    public InputResponse() {}

    protected void makeButton( int mouseButtonIndex)
	{
        mbIsValid = true;
		maInputButtons = new InputButton[] { new InputButton(mouseButtonIndex) };
	}

	protected void makeButton( KeyCode joyOrKeyCode )
	{
        mbIsValid = true;
        maInputButtons = new InputButton[] { new InputButton(joyOrKeyCode) };
	}

	protected void makeButtons( InputButton[] buttons )
	{
        mbIsValid = true;
        maInputButtons = buttons;
	}

    protected void setInvalid()
	{
		mbIsValid = false;
        Debug.LogError("Attempting to create unsupported input response for this platform.");
	}

    public void Update()
    {
        // The flags are reset on every call, so each state lasts only for the frame that observed
        // it. An invalid response stops here and never polls its buttons.
        mbIsDown = false;
        mbIsUp = false;
        mbIsPressed = false;
        if(!mbIsValid)
        {
            return;
        }

        foreach (InputButton button in maInputButtons)
        {
            button.Update();
            mbIsDown |= button.isDown;
            mbIsUp |= button.isUp;
            mbIsPressed |= button.isPressed;
        }
    }

    public bool isDown
    {
        get
        {
            // mbIsValid starts false, so a response whose constructor never calls a make helper
            // reads false on all three queries.
            return mbIsValid && mbIsDown;
        }
    }

    public bool isUp
    {
        get
        {
            return mbIsValid && mbIsUp;
        }
    }

    public bool isPressed
    {
        get
        {
            return mbIsValid && mbIsPressed;
        }
    }
}
