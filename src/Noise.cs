/*
 * Samples Perlin noise whose sample point drifts each frame, scaled by amplitude, with an optional
 * timer reporting progress and completion.
 */
using UnityEngine;

public class Noise
{

	private float mfOffset;
	private float mfFrequency;
	private float mfAmplitude;
	private float mfSamplePosition;

	private NoiseTimer mTimer;

	public Noise(float duration, float frequency, float amplitude)
	{
		if (duration > 0)
			mTimer = new NoiseTimer(duration);

		// A random offset makes separate instances sample different stretches of the noise.
		mfOffset = Random.value;

		mfFrequency = frequency;
		mfAmplitude = amplitude;
	}

	public float frequency {
		set {
			mfFrequency = value;
		}
	}
	
	public bool UpdateAndReturnFinished(out float progress) {
		// Larger frequency values slow the drift; with deltaTime 0.02 and frequency 0.5 the
		// position advances 0.04.
		mfSamplePosition += Time.deltaTime / mfFrequency;

		if (mTimer != null)
			return mTimer.IsFinished(out progress);

		// Without a timer the noise never finishes.
		progress = 0;
		return false;
	}

	public float valueAt(float y) {
		return Mathf.PerlinNoise(mfSamplePosition + mfOffset, y) * mfAmplitude;
	}

	public float amplitude {
		get { return mfAmplitude; }
	}

	private class NoiseTimer
	{
		private float mfStartTime;
		private float mfDuration;

		public NoiseTimer(float duration)
		{
			mfStartTime = Time.time;
			mfDuration = duration;
		}

		public bool IsFinished(out float fractionComplete) {
			// Not clamped, so this exceeds 1 once the duration has passed.
			fractionComplete = (Time.time - mfStartTime) / mfDuration;
			return IsFinished();
		}

		public bool IsFinished() {
			return Time.time >= mfStartTime + mfDuration;
		}
	}
}
