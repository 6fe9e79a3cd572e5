using UnityEngine;

public class DebugText : MonoBehaviour {
	
	/// <summary>
	/// Shared by every instance, so all DebugText objects show the same text.
	/// </summary>
	private static string ssText = null;
	
	public static void SetText(string text)
	{
		ssText = text;
	}
	
	private TextMesh mTextMesh;
	
	// Use this for initialization
	void Start ()
	{
		// Needs a TextMesh on the same GameObject.
		mTextMesh = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		mTextMesh.text = ssText;
	}
}
