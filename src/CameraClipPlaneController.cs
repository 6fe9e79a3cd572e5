using UnityEngine;

/// <summary>
/// Sets the far clip plane to 15% beyond the farthest star distance, so stars at the maximum range
/// are not clipped. For example, stars at 1000 give a far plane of 1150.
/// </summary>
public class CameraClipPlaneController : MonoBehaviour {

	public StarRenderer starRenderer;
	const float CLIP_DISTANCE_PUSH_OUT_FACTOR = 0.15f;
	Camera mCamera;

	// Use this for initialization
	void Start () 
	{
		mCamera = GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		float starDist = starRenderer.starRenderDistanceMax;
		float push = starDist * CLIP_DISTANCE_PUSH_OUT_FACTOR;
		mCamera.farClipPlane = starDist + push;
	}
}
