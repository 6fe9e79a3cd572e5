/*
 * Tracks one mouse button or keyboard key, caching its down, up and held states, which Update
 * refreshes from Unity's Input on each call so the properties return the same values until Update
 * runs again.
 */
using UnityEngine;


public class InputButton
{
	private bool mbIsMouseButton;
	private int miMouseButtonIndex;
	private KeyCode meCode;

	protected bool mbIsDown;
	protected bool mbIsUp;
	protected bool mbIsPressed;

	/// <summary>
	/// Leaves mbIsMouseButton false and meCode at its default, so Update polls that default key.
	/// </summary>
	public InputButton ()
	{
	}

	public InputButton (int mbuttonIndex)
	{
		mbIsMouseButton = true;
		miMouseButtonIndex = mbuttonIndex;
	}

	public InputButton (KeyCode code)
	{
		mbIsMouseButton = false;
		meCode = code;
	}

	public bool isDown {
		get {
			return mbIsDown;
		}
	}

	public bool isUp {
		get {
			return mbIsUp;
		}
	}

	public bool isPressed {
		get {
			return mbIsPressed;
		}
	}

	/// <summary>
	/// Down and up are true only in the frame the state changes, while pressed stays true as long
	/// as the input is held.
	/// </summary>
	public virtual void Update ()
	{
		if (mbIsMouseButton) 
		{
			mbIsDown = Input.GetMouseButtonDown (miMouseButtonIndex);
			mbIsUp = Input.GetMouseButtonUp (miMouseButtonIndex);
			mbIsPressed = Input.GetMouseButton (miMouseButtonIndex);
		} 
		else
		{
			mbIsDown = Input.GetKeyDown (meCode);
			mbIsUp = Input.GetKeyUp (meCode);
			mbIsPressed = Input.GetKey (meCode);
		}
	}
}
