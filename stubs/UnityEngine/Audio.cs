// Stand-in for the Unity engine: AudioClip, AudioSource (its state follows game time) and AudioMixer; no sound is made.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public int frequency { get; private set; }
		public float length { get; private set; }

		// Clips are silent: only their name and length are kept.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, frequency = frequency, length = (float)lengthSamples / frequency };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		float mStart, mOffset;
		bool mPlaying;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public float spatialBlend { get; set; }

		// Playing until Stop, or until the clip has run out in game time unless looping.
		public bool isPlaying => mPlaying && clip != null && (loop || Time.time - mStart < clip.length);

		// Playback position; set before Play, it is where Play starts.
		public int timeSamples
		{
			set
			{
				mOffset = clip == null ? 0f : (float)value / clip.frequency;
				mStart = Time.time - mOffset;
			}
		}

		public void Play()
		{
			mStart = Time.time - mOffset;
			mOffset = 0f;
			mPlaying = true;
		}

		public void Stop()
		{
			mPlaying = false;
			mOffset = 0f;
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		// No sound is mixed: every exposed parameter takes any value.
		public bool SetFloat(string name, float value) => true;
	}
}
