// Part of the Unity engine stand-in: ParticleSystem keeps its play state only (no particles are simulated).
using System;

namespace UnityEngine
{
    /// <summary>Plays from Play (or from the start when playOnAwake) until Stop; a non-looping system stops after
    /// its duration and particle lifetime.</summary>
    public sealed class ParticleSystem : Component
    {
        private bool m_Playing;
        private float m_StartedAt;
        private bool m_AutoStarted;

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float startLifetime { get; set; } = 5f;

        private bool Running
        {
            get
            {
                if (!m_AutoStarted)
                {
                    m_AutoStarted = true;
                    if (playOnAwake && gameObject != null && gameObject.activeInHierarchy) Play(false);
                }
                if (m_Playing && !loop && Time.time - m_StartedAt >= duration + startLifetime) m_Playing = false;
                return m_Playing;
            }
        }

        public bool isPlaying { get { return Running; } }
        public bool isStopped { get { return !Running; } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            m_AutoStarted = true;
            m_Playing = true;
            m_StartedAt = Time.time;
            if (withChildren) foreach (ParticleSystem c in Children()) c.Play(false);
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            m_AutoStarted = true;
            m_Playing = false;
            if (withChildren) foreach (ParticleSystem c in Children()) c.Stop(false);
        }

        public bool IsAlive() { return IsAlive(true); }

        public bool IsAlive(bool withChildren)
        {
            // Running turns false as soon as Stop is called, whereas in Unity a Stop that only
            // ends emission keeps IsAlive true until the emitted particles reach the end of their
            // lifetime.
            if (Running) return true;
            if (withChildren) foreach (ParticleSystem c in Children()) if (c.IsAlive(false)) return true;
            return false;
        }

        private ParticleSystem[] Children()
        {
            return Array.FindAll(GetComponentsInChildren<ParticleSystem>(true), p => p != this);
        }
    }
}
