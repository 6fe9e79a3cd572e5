using UnityEngine;

/// <summary>
/// Sets the sky-box exposure each frame from the iris opening, within a range that depends on the
/// app state.
/// </summary>
public class SkyBoxRenderer : MonoBehaviour
{	
	public Material skyBoxMaterial;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		float minExp;
		float maxExp;
		if(StateManager.state == StateManager.AppState.SkyView)
		{
			// make dark at normal/wide zoom in sky view, but
			// brighten it up as you zoom into a constellation
			CameraWrapper cameraWrapper = CameraWrapper.GetInstance();
			minExp = 0.2f;
			// In sky view the upper bound runs from 0 at FOV 10 to 0.7 at FOV 45, and is held
			// at the 0.2 lower bound when zoomed in.
			maxExp = Mathf.Max(minExp, MathHelper.Remapf(cameraWrapper.verticalFOV,
									   10.0f, 45.0f,
									   0f, 0.7f));
		} else
		{
			// make the sky appear bright when fading to galaxy/distant
			// scale and sky view initially when the sky fader is fullly
			// opaque, this hides the pop when the dome is removed in
			// non sky view scales, and then makes the sky full render
			// intensity fade into space as it begins to fade to opaque
			minExp = 0.3f;
			maxExp = 1f;
		}
		
		// For example an iris at 0.5 outside sky view gives 0.3 + 0.5 * 0.7 = 0.65.
		float targetExposure = MathHelper.Remapf(HDRManager.lens.normalizedIrisOpening, 0f, 1f, minExp, maxExp);
		skyBoxMaterial.SetFloat("_Exposure", targetExposure);
	}
}
