// Part of the Unity engine stand-in: ParticleSystem keeps its play state only (no particles are simulated).
using System;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

    /// <summary>Plays from Play (or on start when playOnAwake) until Stop; a non-looping system stops after its duration.</summary>
    public sealed class ParticleSystem : Component
    {
        private bool m_Playing;
        private bool m_Paused;
        private float m_StartedAt;
        private bool m_AutoStarted;

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public float emissionRate { get; set; } = 10f;
        public int maxParticles { get; set; } = 1000;
        public int particleCount { get { return isPlaying ? 1 : 0; } }
        public float time { get { return m_Playing ? (Time.time - m_StartedAt) * playbackSpeed : 0f; } set { m_StartedAt = Time.time - value; } }
        public bool useAutoRandomSeed { get; set; } = true;
        public uint randomSeed { get; set; }
        public float simulationSpeed { get { return playbackSpeed; } set { playbackSpeed = value; } }

        private void AutoStart()
        {
            if (m_AutoStarted) return;
            m_AutoStarted = true;
            if (playOnAwake && gameObject != null && gameObject.activeInHierarchy) Play(false);
        }

        private bool Running
        {
            get
            {
                AutoStart();
                if (!m_Playing) return false;
                if (!loop && (Time.time - m_StartedAt) * Math.Max(playbackSpeed, 0.0001f) >= duration + startLifetime) m_Playing = false;
                return m_Playing;
            }
        }

        public bool isPlaying { get { return Running && !m_Paused; } }
        public bool isEmitting { get { return isPlaying; } }
        public bool isPaused { get { return Running && m_Paused; } }
        public bool isStopped { get { return !Running; } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            m_AutoStarted = true;
            m_Playing = true;
            m_Paused = false;
            m_StartedAt = Time.time;
            if (withChildren) foreach (ParticleSystem c in Children()) c.Play(false);
        }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            m_AutoStarted = true;
            m_Playing = false;
            m_Paused = false;
            if (withChildren) foreach (ParticleSystem c in Children()) c.Stop(false, stopBehavior);
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            m_Paused = true;
            if (withChildren) foreach (ParticleSystem c in Children()) c.Pause(false);
        }

        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Emit(int count) { }
        public void Simulate(float t) { }
        public void Simulate(float t, bool withChildren) { }
        public void Simulate(float t, bool withChildren, bool restart) { }

        public bool IsAlive() { return IsAlive(true); }

        public bool IsAlive(bool withChildren)
        {
            if (Running) return true;
            if (withChildren) foreach (ParticleSystem c in Children()) if (c.IsAlive(false)) return true;
            return false;
        }

        private ParticleSystem[] Children()
        {
            ParticleSystem[] all = GetComponentsInChildren<ParticleSystem>(true);
            return Array.FindAll(all, p => p != this);
        }
    }

    public sealed class ParticleSystemRenderer : Renderer { }
}
