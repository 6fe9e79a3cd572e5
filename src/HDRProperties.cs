/*
 * Sets a material float property, named "exposure" unless another name is given. The value is the
 * shared lens's normalized iris opening, remapped from 0–1 onto the brightness range.
 */
using UnityEngine;

public class HDRProperties
{
	private string msMaterialPropertyName;
	private Range mBrightnessRange;
	
	public HDRProperties (float minBrightness, float maxBrightness, string materialPropertyName = "exposure")
	{
		mBrightnessRange = new Range(minBrightness, maxBrightness);
		msMaterialPropertyName = materialPropertyName;
	}
	
	public Range range {
		set { mBrightnessRange = value; }
	}
	
	public void SetMaterialExposure (Material material) {
		float exposure = MathHelper.Remapf(HDRManager.lens.normalizedIrisOpening,0,1,mBrightnessRange.start,mBrightnessRange.end);
		material.SetFloat(msMaterialPropertyName, exposure);
	}
}
