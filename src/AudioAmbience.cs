/*
 * Plays one ambience clip on an AudioSource through a small state machine and fades its volume
 * through a mixer parameter picked by channel. Callers change `state` or call FadeOutWithDuration,
 * then call Update every frame. Update compares the state with the one cached at the last frame to
 * start or stop the source, then moves any fade on, timed from the last state change. The static
 * mixer is shared by all instances and must be set before Update runs.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioAmbience
{
    public enum State
    {
        NotPlaying,
        Playing,
        FadingIn,
        FadingOut
    }

    State mState;
    /// <summary>
    /// Holds the state as of the previous Update, so a change made through the setter between
    /// frames is seen as a transition.
    /// </summary>
    State mStateCache;
    Properties mProperties;
    AudioSource mAudioSource;

    int miChannel;
    static AudioMixer sAudioMixer;
    /// <summary>
    /// The channel indexes this array, so only channels 0 and 1 are valid.
    /// </summary>
    static string[] saMixerPropertyNames = new string [] { "ambience1Volume", "ambience2Volume" };

    /// <summary>
    /// The time of the last state change, which fade progress and isApproachingEnd both measure
    /// from.
    /// </summary>
    float mfStateChangeTime;
    bool mbIsFinished = false;
    bool mbOverideFade;
    float mfFadeDuration;

    public AudioAmbience(Properties properties, AudioSource audioSource, int channel)
    {
        mState = State.NotPlaying;
        mProperties = properties;
        mAudioSource = audioSource;
        mAudioSource.clip = mProperties.audioClip;
        miChannel = channel;
        mAudioSource.loop = properties.loop;

        mbOverideFade = false;
    }

    public Properties properties => mProperties;

    public AudioClip audioClip => mProperties.audioClip;

    public static AudioMixer audioMixer { set => sAudioMixer = value; }

    public void Update()
    {
        if (mState != mStateCache)
        {
            switch (mState)
            {
                case State.NotPlaying:
                    mAudioSource.Stop();
                    break;
                default:
                    // Playback starts only when leaving NotPlaying, so moving between Playing,
                    // FadingIn and FadingOut does not restart the clip.
                    if (mStateCache == State.NotPlaying)
                    {
                        Debug.Log("Playing " + mProperties.name);
                        mAudioSource.Play();
                        if (mState == State.FadingIn)
                        {
                            // A fade-in starts at the loop start, converted to samples: 2.5 s at
                            // 44100 Hz gives sample 110250.
                            mAudioSource.timeSamples = (int)(mProperties.loopSegment.start * mAudioSource.clip.frequency);
                        }
                        // Entering Playing directly sets the volume to 0 at once, with no fade.
                        if (mState == State.Playing)
                            sAudioMixer.SetFloat(saMixerPropertyNames[miChannel], 0);
                    }
                    break;
            }
        }
        int iDirection = mState switch
        {
            State.Playing => 0,
            State.FadingIn => 1,
            State.FadingOut => -1,
            _ => 0,
        };
        if (iDirection != 0)
        {
            var fadeDuration = mbOverideFade ? mfFadeDuration : mProperties.fadeDuration;
            // Linear progress runs from 0 to 1 over the fade and is reversed for fade-outs. It is
            // eased with a cubic ease-out and mapped onto -80 to 0. Example: fading in for 1 s of
            // a 2 s fade gives linear 0.5 and z 0.875.
            var linear = (Time.time - mfStateChangeTime) / fadeDuration;
            var clamped = Mathf.Clamp01(iDirection == 1 ? linear : (1 - linear));
            var z = 1 - Mathf.Pow(1 - clamped, 3);
            var value = MathHelper.Remapf(z, 0, 1, -80, 0);
            sAudioMixer.SetFloat(saMixerPropertyNames[miChannel], value);
            // These assignments bypass the setter, so the change time is not reset.
            if (linear >= 1)
            {
                if (iDirection == -1)
                {
                    mbIsFinished = true;
                    mState = State.NotPlaying;
                }
                else
                {
                    mState = State.Playing;
                }
            }
        }
        mStateCache = mState;
    }

    public void FadeOutWithDuration(float duration)
    {
        // The setter records the change time first. The override then makes Update use this
        // duration instead of the properties' fadeDuration.
        this.state = State.FadingOut;
        mbOverideFade = true;
        mfFadeDuration = duration;
    }

    public State state
    {
        get => mState;
        set
        {
            // When a fade-in turns into a fade-out, the change time is kept rather than reset to
            // now.
            if (mState == State.FadingIn && value == State.FadingOut)
                mfStateChangeTime = Time.time - (Time.time - mfStateChangeTime);
            else
                mfStateChangeTime = Time.time;
            mState = value;
        }
    }

    public bool isApproachingEnd
    {
        get
        {
            if (mState != State.NotPlaying)
            {
                float fTimeSinceStateChange = Time.time - mfStateChangeTime;
                float fLoopEnd = mProperties.loopSegment.end;
                // Compares seconds since the last state change with the loop end in seconds.
                return fTimeSinceStateChange > fLoopEnd;
            }
            return false;
        }
    }

    public bool isFinished => mbIsFinished;

    public void StopPlaying()
    {
        mAudioSource.Stop();
    }

    public struct Properties
    {
        public string name;
        public AudioClip audioClip;
        public Range loopSegment;
        public float fadeDuration;
        public bool loop;

        public Properties(string name, AudioClip audioClip, float loopStart, float loopEnd, float fadeDuration)
        {
            // Only logs the problem; the properties are still built.
            if (loopEnd > audioClip.length)
                Debug.LogError("Loop end finishes after the length of the audio clip");
            this.name = name;
            this.audioClip = audioClip;
            this.loopSegment = new Range(loopStart, loopEnd);
            this.fadeDuration = fadeDuration;
            this.loop = true;
        }

        public Properties(string name, AudioClip audioClip, bool loop)
        {
            this.name = name;
            this.audioClip = audioClip;
            // Without explicit loop points, the segment covers the whole clip and the fade
            // duration is 0.
            this.loopSegment = new Range(0, this.audioClip.length);
            fadeDuration = 0;
            this.loop = loop;
        }
    }
}
