/*
 * Drives one float through a timed one-shot curve. Pulse or Shrink stores the scale, and
 * activateAnimation resets the time and sets the duration. Each Update samples the curve at
 * time/duration, then advances time by the frame delta. Once elapsed time passes the duration, the
 * value and progress drop to zero and IsAnimating turns false.
 */
using System;
using UnityEngine;

public class AnimatedValue
{
	enum AnimationType {
		None,
		Pulse,
		Shrink
	}
	
	AnimationType mAnimationType;
	float mfTime;
	float mfDuration;
	float mfValue;
	float mfScale;
	float mfProgress; //0 - 1
	
	public AnimatedValue() {
		mfProgress = 0;
		mfValue = 0;
	}
	
	public float value {
		get {
			return mfValue;
		}
	}
	
	public float Progress {
		get {
			return mfProgress;
		}
	}
	
	public void Update() {
		if (mAnimationType != AnimationType.None) {
			mfProgress = mfTime/mfDuration;
			switch (mAnimationType) {
			case AnimationType.Pulse:
				// Progress is computed before time advances, so the first frame samples 0. A pulse
				// rises to the full scale at progress 0.5 and falls back toward 0.
				mfValue = Mathf.Sin(Mathf.PI*mfProgress)*mfScale;
				break;
			case AnimationType.Shrink:
				mfValue = Interpolation.EaseInOutSine(1.0f-mfProgress)*mfScale;
				break;
			default:
				break;
			}
			
			mfTime += Time.deltaTime;
			
			//finish it, just incase you have any floats that won't finish
			if (mfTime > mfDuration) {
				mAnimationType = AnimationType.None;
				mfValue = 0;
				mfProgress = 0;
			}
		}
	}
	
	private void activateAnimation(AnimationType animationType, float duration) {
		mAnimationType = animationType;
		mfTime = 0;
		mfValue = 0;
		mfDuration = duration;
	}
	
	public void Pulse(float scale, float duration) {
		mfScale = scale;
		activateAnimation(AnimationType.Pulse, duration);
	}
	
	public void Shrink(float scale, float duration) {
		mfScale = scale;
		activateAnimation(AnimationType.Shrink, duration);
	}
	
	public bool IsAnimating {
		get { return mAnimationType != AnimationType.None; }
	}
}
