using UnityEngine;

/// <summary>
/// Positions a screen relative text
/// </summary>
public class ScreenRelativeUI : MonoBehaviour
{
	#region members
	public CameraWrapper    cameraWrapper	= null;
	public TextMesh			textMesh		= null;
	#endregion

	#region BEHAVIOUR API
	static ScreenRelativeUI sInstance;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		// The last started instance serves the static SetText.
		sInstance = this;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		// Copies the camera rotation each frame so the text always faces it.
		transform.rotation = cameraWrapper.rotation;
	}

	/// <summary>
	/// Sets the text.
	/// </summary>
	/// <param name="text">Text to show; null or empty hides it.</param>
	public static void SetText( string text )
	{
		// An empty or null string hides the whole text object, not just its text.
		if ( (text != null) && (text != string.Empty) )
		{
			sInstance.textMesh.gameObject.SetActive( true );
			sInstance.textMesh.text = text;
		}
		else 
		{
			sInstance.textMesh.gameObject.SetActive( false );
		}
	}

	#endregion

}
