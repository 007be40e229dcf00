// Part of the Unity engine stand-in: audio keeps state only (an AudioSource plays from Play until Stop or its clip's end).
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private AudioClip() { }

        public float length { get; private set; }
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip
            {
                name = name,
                samples = lengthSamples,
                channels = channels,
                frequency = frequency,
                length = frequency > 0 ? (float)lengthSamples / frequency : 0f
            };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        private bool m_Playing;
        private float m_StartedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;

        /// <summary>True from Play until Stop; a non-looping clip with a length also ends after that length.</summary>
        public bool isPlaying
        {
            get
            {
                if (m_Playing && !loop && clip != null && clip.length > 0f
                    && Time.unscaledTime - m_StartedAt >= clip.length / Math.Max(0.01f, Math.Abs(pitch)))
                    m_Playing = false;
                return m_Playing;
            }
        }

        public void Play()
        {
            m_Playing = true;
            m_StartedAt = Time.unscaledTime;
        }

        public void Stop() { m_Playing = false; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
