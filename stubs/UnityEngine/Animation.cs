// Part of the Unity engine stand-in: Animator keeps parameters and the last played state; curves evaluate for real.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public struct AnimatorStateInfo
    {
        internal int m_Name;
        internal int m_Path;
        internal int m_FullPath;
        internal float m_NormalizedTime;
        internal float m_Length;

        /// <summary>True for the name (or "Layer.name" path) of the state last played.</summary>
        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return h == m_FullPath || h == m_Name || h == m_Path;
        }

        public int fullPathHash { get { return m_FullPath; } }
        public int shortNameHash { get { return m_Name; } }
        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return m_Length; } }
    }

    /// <summary>No transitions happen in the stand-in.</summary>
    public struct AnimatorTransitionInfo
    {
        public float normalizedTime { get { return 0f; } }
    }

    /// <summary>
    /// Keeps parameters and triggers, and per layer the state last given to Play/CrossFade; its normalizedTime grows
    /// with time (a state lasts one second at speed 1) so waits for "animation finished" end. No state machine:
    /// triggers and parameters change no state.
    /// </summary>
    public class Animator : Behaviour
    {
        internal const float StateLength = 1f;

        private sealed class LayerState
        {
            public string name = "";
            public float startTime;
            public float startNormalized;
        }

        private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        private readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
        private readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        private readonly HashSet<int> m_Triggers = new HashSet<int>();
        private readonly Dictionary<int, string> m_Names = new Dictionary<int, string>();
        private readonly Dictionary<int, LayerState> m_Layers = new Dictionary<int, LayerState>();
        private float m_Speed = 1f;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        /// <summary>
        /// Counts only parameters set so far (a trigger drops out once reset), whereas Unity counts
        /// every parameter the controller defines.
        /// </summary>
        public int parameterCount { get { return m_Floats.Count + m_Ints.Count + m_Bools.Count + m_Triggers.Count; } }

        public float speed
        {
            get { return m_Speed; }
            set
            {
                foreach (LayerState l in m_Layers.Values)
                {
                    l.startNormalized = NormalizedTime(l);
                    l.startTime = Time.time;
                }
                m_Speed = value;
            }
        }

        public static int StringToHash(string name)
        {
            if (name == null) return 0;
            unchecked
            {
                uint h = 2166136261u;
                foreach (char c in name) { h ^= c; h *= 16777619u; }
                return (int)h;
            }
        }

        private int Key(string name)
        {
            int h = StringToHash(name);
            if (name != null) m_Names[h] = name;
            return h;
        }

        // ---- parameters ----

        public void SetFloat(string name, float value) { m_Floats[Key(name)] = value; }
        /// <summary>
        /// A name never set gives 0 silently here, while Unity logs a warning that the parameter
        /// does not exist.
        /// </summary>
        public float GetFloat(string name) { return m_Floats.TryGetValue(StringToHash(name), out float v) ? v : 0f; }
        public void SetInteger(string name, int value) { m_Ints[Key(name)] = value; }
        public int GetInteger(string name) { return m_Ints.TryGetValue(StringToHash(name), out int v) ? v : 0; }
        public void SetBool(string name, bool value) { m_Bools[Key(name)] = value; }
        public bool GetBool(string name) { return m_Bools.TryGetValue(StringToHash(name), out bool v) && v; }
        public void SetTrigger(string name) { m_Triggers.Add(Key(name)); }
        public void ResetTrigger(string name) { m_Triggers.Remove(StringToHash(name)); }

        // ---- states ----

        private LayerState Layer(int layer)
        {
            if (layer < 0) layer = 0;
            if (!m_Layers.TryGetValue(layer, out LayerState s))
            {
                s = new LayerState { startTime = Time.time };
                m_Layers[layer] = s;
            }
            return s;
        }

        private float NormalizedTime(LayerState s)
        {
            return s.startNormalized + (Time.time - s.startTime) * m_Speed / StateLength;
        }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

        /// <summary>Makes the state current on the layer; normalizedTime (negative infinity: keep a state already
        /// playing, else start at 0) sets where it starts.</summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            // Any name is accepted, so a misspelled state still becomes current; Unity warns that
            // the state could not be found.
            LayerState s = Layer(layer);
            stateName = stateName ?? "";
            if (!float.IsNegativeInfinity(normalizedTime) || s.name != stateName)
            {
                s.startNormalized = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
                s.startTime = Time.time;
            }
            s.name = stateName;
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            // Only parameter setters add names to m_Names, so a state hash resolves to its name
            // only if the same string was used as a parameter. Otherwise the state is named by the
            // hash's decimal digits, and IsName with the real name then fails.
            Play(m_Names.TryGetValue(stateNameHash, out string n) ? n : stateNameHash.ToString(), layer, normalizedTime);
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration) { CrossFade(stateName, normalizedTransitionDuration, -1, 0f); }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { CrossFade(stateName, normalizedTransitionDuration, layer, 0f); }

        /// <summary>As Play (the fade takes no time).</summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset)
        {
            Play(stateName, layer, normalizedTimeOffset);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            LayerState s = Layer(layerIndex);
            int dot = s.name.LastIndexOf('.');
            string shortName = dot >= 0 ? s.name.Substring(dot + 1) : s.name;
            // fullPathHash puts "Base Layer." in front on every layer, while Unity uses the
            // layer's own name. Length is always one second here, where Unity reports the state's
            // clip duration.
            return new AnimatorStateInfo
            {
                m_Name = StringToHash(shortName),
                m_Path = StringToHash(s.name),
                m_FullPath = StringToHash(dot >= 0 ? s.name : "Base Layer." + s.name),
                m_NormalizedTime = Math.Max(0f, NormalizedTime(s)),
                m_Length = StateLength
            };
        }

        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return default(AnimatorTransitionInfo); }
        /// <summary>
        /// Always false here, while Unity reports true during a transition or CrossFade blend.
        /// </summary>
        public bool IsInTransition(int layerIndex) { return false; }

        /// <summary>Back to the first state: no state played, triggers cleared.</summary>
        public void Rebind()
        {
            m_Layers.Clear();
            m_Triggers.Clear();
        }

        /// <summary>Moves the states on by deltaTime seconds.</summary>
        public void Update(float deltaTime)
        {
            foreach (LayerState s in m_Layers.Values) s.startTime -= deltaTime;
        }

        /// <summary>Stops playback mode (no effect on the states).</summary>
        public void Stop() { }
    }

    /// <summary>Script attached to animator states; the stand-in has no state machine, so its calls never come.</summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    [Serializable]
    public struct Keyframe
    {
        private float m_Time;
        private float m_Value;
        private float m_InTangent;
        private float m_OutTangent;

        public Keyframe(float time, float value) { m_Time = time; m_Value = value; m_InTangent = 0f; m_OutTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { m_Time = time; m_Value = value; m_InTangent = inTangent; m_OutTangent = outTangent; }

        public float time { get { return m_Time; } set { m_Time = value; } }
        public float value { get { return m_Value; } set { m_Value = value; } }
        public float inTangent { get { return m_InTangent; } set { m_InTangent = value; } }
        public float outTangent { get { return m_OutTangent; } set { m_OutTangent = value; } }
    }

    /// <summary>A curve of keys evaluated with cubic Hermite segments (the keys' tangents), clamped at both ends.</summary>
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { if (keys != null) { m_Keys.AddRange(keys); Sort(); } }

        public Keyframe[] keys
        {
            get { return m_Keys.ToArray(); }
            set { m_Keys = new List<Keyframe>(value ?? new Keyframe[0]); Sort(); }
        }

        public int length { get { return m_Keys.Count; } }

        public Keyframe this[int index] { get { return m_Keys[index]; } }

        private void Sort() { m_Keys.Sort((a, b) => a.time.CompareTo(b.time)); }

        public int AddKey(Keyframe key)
        {
            foreach (Keyframe k in m_Keys) if (k.time == key.time) return -1;
            m_Keys.Add(key);
            Sort();
            return m_Keys.IndexOf(key);
        }

        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }

        public int MoveKey(int index, Keyframe key)
        {
            if (index < 0 || index >= m_Keys.Count) return -1;
            m_Keys.RemoveAt(index);
            m_Keys.Add(key);
            Sort();
            return m_Keys.IndexOf(key);
        }

        public void RemoveKey(int index) { if (index >= 0 && index < m_Keys.Count) m_Keys.RemoveAt(index); }

        /// <summary>
        /// The body is empty, so the key keeps the tangents it was given; Unity recomputes them to
        /// smooth the key.
        /// </summary>
        public void SmoothTangents(int index, float weight) { }

        public float Evaluate(float time)
        {
            int n = m_Keys.Count;
            if (n == 0) return 0f;
            if (n == 1) return m_Keys[0].value;
            float start = m_Keys[0].time, end = m_Keys[n - 1].time;
            if (time <= start) return m_Keys[0].value;
            if (time >= end) return m_Keys[n - 1].value;
            for (int i = 0; i < n - 1; i++)
            {
                Keyframe a = m_Keys[i], b = m_Keys[i + 1];
                if (time > b.time) continue;
                float dt = b.time - a.time;
                if (dt <= 0f) return b.value;
                if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
                float t = (time - a.time) / dt;
                float t2 = t * t, t3 = t2 * t;
                float h00 = 2f * t3 - 3f * t2 + 1f, h10 = t3 - 2f * t2 + t, h01 = -2f * t3 + 3f * t2, h11 = t3 - t2;
                return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
            }
            return m_Keys[n - 1].value;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float tangent = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
        {
            return new AnimationCurve(new Keyframe(timeStart, value, 0f, 0f), new Keyframe(timeEnd, value, 0f, 0f));
        }
    }
}
