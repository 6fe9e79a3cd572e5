/*
 * Models an iris that drifts toward the accumulated scene luminance. IncreaseLuminance adds
 * weighted contributions until ClearSceneLuminance zeroes them. Update steps the iris toward the
 * clamped luminance and publishes an opening, where a brighter iris gives a smaller value.
 */
using UnityEngine;

public class Lens
{
	private float mfLuminance;
	private Range mfLuminanceRange;
	private float mfIris;	
	private float mfIrisAdjustmentSpeedPerSec;
	private float mfNormalisedIrisOpening;
	private bool error;
	
	public Lens ()
	{
		mfLuminance = 0.0f;
		mfLuminanceRange = new Range(0.0f, 1.0f);
		mfIris = 1.0f;
		mfIrisAdjustmentSpeedPerSec = 2.0f;
	}
	
	public void ClearSceneLuminance() {
		mfLuminance = 0;	
	}
	
	public void Update() {
		//calc increment
		float fStandardIncrement = mfIrisAdjustmentSpeedPerSec * Time.deltaTime;
		
		//work out how wide out aperture needs to be
		float diff = getSaturatedSceneLuminance() - mfIris;
		// The step scales with the gap but is capped at speed × deltaTime. With dt 0.1, iris 1 and
		// luminance 0.2, the cap is 0.2 and inc is 0.2 × −0.8 = −0.16, giving iris 0.84.
		float inc = fStandardIncrement * diff;
		inc = Mathf.Clamp(inc, -fStandardIncrement, fStandardIncrement);
		
		//wiggle that iris c:
		mfIris = Mathf.Clamp(mfIris + inc, mfLuminanceRange.start, mfLuminanceRange.end);
		
		//let's see what we've got now (demonstration of normalization from 0-1)
		float range = mfLuminanceRange.end - mfLuminanceRange.start;
		float clampedIris = Mathf.Clamp(mfIris, mfLuminanceRange.start, mfLuminanceRange.end);
		float irisOnRange = (clampedIris - mfLuminanceRange.start) * range;
		// With the default 0–1 range this is just 1 − iris, so 0.84 gives 0.16.
		mfNormalisedIrisOpening = 1.0f-irisOnRange;
	}
	
	public void IncreaseLuminance(float ratio, float luminance) {
		mfLuminance += luminance*ratio;
	}
	
	private float getSaturatedSceneLuminance () {
		return Mathf.Clamp(mfLuminance, mfLuminanceRange.start, mfLuminanceRange.end); 
	}
	
	public float normalizedIrisOpening {
		get { return mfNormalisedIrisOpening; }	
	}
}
