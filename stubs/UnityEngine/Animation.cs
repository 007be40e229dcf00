// Part of the Unity engine stand-in: Animator keeps parameters and the last played state; curves evaluate for real.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2, BasedOnRenderers = 1 }
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private readonly Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get { return m_Overrides.TryGetValue(name, out AnimationClip c) ? c : null; }
            set { m_Overrides[name] = value; }
        }

        public AnimationClip this[AnimationClip clip]
        {
            get { return clip == null ? null : this[clip.name]; }
            set { if (clip != null) this[clip.name] = value; }
        }
    }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
        public bool isLooping { get { return wrapMode == WrapMode.Loop; } }
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
        public void AddEvent(AnimationEvent evt) { List<AnimationEvent> l = new List<AnimationEvent>(events) { evt }; events = l.ToArray(); }
        public void SampleAnimation(GameObject go, float time) { }
    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
        public string stringParameter { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public struct AnimatorStateInfo
    {
        internal int m_Name;
        internal int m_Path;
        internal int m_FullPath;
        internal float m_NormalizedTime;
        internal float m_Length;
        internal float m_Speed;

        /// <summary>True for the name (or "Layer.name" path) of the state last played.</summary>
        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return h == m_FullPath || h == m_Name || h == m_Path;
        }

        public int fullPathHash { get { return m_FullPath; } }
        public int nameHash { get { return m_Path; } }
        public int shortNameHash { get { return m_Name; } }
        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return m_Length; } }
        public float speed { get { return m_Speed; } }
        public float speedMultiplier { get { return 1f; } }
        public int tagHash { get { return 0; } }
        public bool loop { get { return false; } }
        public bool IsTag(string tag) { return false; }
    }

    public struct AnimatorTransitionInfo
    {
        public float normalizedTime { get { return 0f; } }
        public bool IsName(string name) { return false; }
        public bool IsUserName(string name) { return false; }
        public int nameHash { get { return 0; } }
        public bool anyState { get { return false; } }
    }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public sealed class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
        public int nameHash { get { return Animator.StringToHash(name); } }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }

    /// <summary>
    /// Keeps parameters and triggers, and per layer the state last given to Play/CrossFade; its normalizedTime grows
    /// with time (a state lasts one second at speed 1) so waits for "animation finished" end.
    /// </summary>
    public class Animator : Behaviour
    {
        internal const float StateLength = 1f;

        private sealed class LayerState
        {
            public string name = "";
            public float startTime;
            public float startNormalized;
            public float weight = 1f;
        }

        private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        private readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
        private readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        private readonly HashSet<int> m_Triggers = new HashSet<int>();
        private readonly Dictionary<int, string> m_Names = new Dictionary<int, string>();
        private readonly Dictionary<int, LayerState> m_Layers = new Dictionary<int, LayerState>();
        private float m_Speed = 1f;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        public bool logWarnings { get; set; } = true;
        public bool fireEvents { get; set; } = true;
        public bool isInitialized { get { return true; } }
        public bool hasBoundPlayables { get { return runtimeAnimatorController != null; } }
        public bool isHuman { get { return false; } }
        public bool isOptimizable { get { return false; } }
        public int layerCount { get { return Math.Max(1, m_Layers.Count); } }
        public int parameterCount { get { return m_Floats.Count + m_Ints.Count + m_Bools.Count + m_Triggers.Count; } }
        public Vector3 deltaPosition { get { return Vector3.zero; } }
        public Quaternion deltaRotation { get { return Quaternion.identity; } }
        public Vector3 rootPosition { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rootRotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public float playbackTime { get; set; }

        public float speed
        {
            get { return m_Speed; }
            set
            {
                foreach (var kv in m_Layers)
                {
                    kv.Value.startNormalized = NormalizedTime(kv.Value);
                    kv.Value.startTime = Now;
                }
                m_Speed = value;
            }
        }

        private float Now { get { return updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time; } }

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
        public void SetFloat(int id, float value) { m_Floats[id] = value; }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { return m_Floats.TryGetValue(id, out float v) ? v : 0f; }
        public void SetInteger(string name, int value) { m_Ints[Key(name)] = value; }
        public void SetInteger(int id, int value) { m_Ints[id] = value; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { return m_Ints.TryGetValue(id, out int v) ? v : 0; }
        public void SetBool(string name, bool value) { m_Bools[Key(name)] = value; }
        public void SetBool(int id, bool value) { m_Bools[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { return m_Bools.TryGetValue(id, out bool v) && v; }
        public void SetTrigger(string name) { m_Triggers.Add(Key(name)); }
        public void SetTrigger(int id) { m_Triggers.Add(id); }
        public void ResetTrigger(string name) { m_Triggers.Remove(StringToHash(name)); }
        public void ResetTrigger(int id) { m_Triggers.Remove(id); }

        /// <summary>Whether the trigger is set (a stand-in helper for hosts and tests; not a Unity member).</summary>
        internal bool IsTriggerSet(string name) { return m_Triggers.Contains(StringToHash(name)); }

        public AnimatorControllerParameter[] parameters
        {
            get
            {
                List<AnimatorControllerParameter> l = new List<AnimatorControllerParameter>();
                foreach (var kv in m_Floats) l.Add(new AnimatorControllerParameter { name = NameOf(kv.Key), type = AnimatorControllerParameterType.Float, defaultFloat = kv.Value });
                foreach (var kv in m_Ints) l.Add(new AnimatorControllerParameter { name = NameOf(kv.Key), type = AnimatorControllerParameterType.Int, defaultInt = kv.Value });
                foreach (var kv in m_Bools) l.Add(new AnimatorControllerParameter { name = NameOf(kv.Key), type = AnimatorControllerParameterType.Bool, defaultBool = kv.Value });
                foreach (int t in m_Triggers) l.Add(new AnimatorControllerParameter { name = NameOf(t), type = AnimatorControllerParameterType.Trigger });
                return l.ToArray();
            }
        }

        public AnimatorControllerParameter GetParameter(int index)
        {
            AnimatorControllerParameter[] p = parameters;
            return index >= 0 && index < p.Length ? p[index] : null;
        }

        private string NameOf(int hash) { return m_Names.TryGetValue(hash, out string n) ? n : hash.ToString(); }

        // ---- states ----

        private LayerState Layer(int layer)
        {
            if (layer < 0) layer = 0;
            if (!m_Layers.TryGetValue(layer, out LayerState s))
            {
                s = new LayerState { startTime = Now };
                m_Layers[layer] = s;
            }
            return s;
        }

        private float NormalizedTime(LayerState s)
        {
            return s.startNormalized + (Now - s.startTime) * m_Speed / StateLength;
        }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            LayerState s = Layer(layer);
            if (!float.IsNegativeInfinity(normalizedTime) || s.name != stateName)
            {
                s.startNormalized = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
                s.startTime = Now;
            }
            s.name = StripLayer(stateName ?? "");
        }

        public void Play(int stateNameHash) { Play(NameOf(stateNameHash), -1, float.NegativeInfinity); }
        public void Play(int stateNameHash, int layer) { Play(NameOf(stateNameHash), layer, float.NegativeInfinity); }
        public void Play(int stateNameHash, int layer, float normalizedTime) { Play(NameOf(stateNameHash), layer, normalizedTime); }
        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity)
        {
            Play(stateName, layer, float.IsNegativeInfinity(fixedTime) ? fixedTime : fixedTime / StateLength);
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration) { CrossFade(stateName, normalizedTransitionDuration, -1, 0f); }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { CrossFade(stateName, normalizedTransitionDuration, layer, 0f); }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset)
        {
            Play(stateName, layer, normalizedTimeOffset);
        }

        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = 0f)
        {
            Play(NameOf(stateHashName), layer, normalizedTimeOffset);
        }

        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f)
        {
            Play(stateName, layer, fixedTimeOffset / StateLength);
        }

        private static string StripLayer(string name)
        {
            return name;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            LayerState s = Layer(layerIndex);
            string full = s.name.Contains(".") ? s.name : "Base Layer." + s.name;
            string shortName = s.name.Contains(".") ? s.name.Substring(s.name.LastIndexOf('.') + 1) : s.name;
            return new AnimatorStateInfo
            {
                m_Name = StringToHash(shortName),
                m_Path = StringToHash(s.name),
                m_FullPath = StringToHash(full),
                m_NormalizedTime = Math.Max(0f, NormalizedTime(s)),
                m_Length = StateLength,
                m_Speed = m_Speed
            };
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return default(AnimatorTransitionInfo); }
        public bool IsInTransition(int layerIndex) { return false; }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
        public int GetCurrentAnimatorClipInfoCount(int layerIndex) { return 0; }
        public bool HasState(int layerIndex, int stateID) { return true; }
        public float GetLayerWeight(int layerIndex) { return Layer(layerIndex).weight; }
        public void SetLayerWeight(int layerIndex, float weight) { Layer(layerIndex).weight = weight; }
        public string GetLayerName(int layerIndex) { return layerIndex == 0 ? "Base Layer" : "Layer " + layerIndex; }
        public int GetLayerIndex(string layerName) { return layerName == "Base Layer" ? 0 : -1; }

        public void Rebind()
        {
            m_Layers.Clear();
            m_Triggers.Clear();
        }

        public void Update(float deltaTime)
        {
            foreach (LayerState s in m_Layers.Values) s.startTime -= deltaTime;
        }

        /// <summary>Stops playback mode (the engine's old name for StopPlayback).</summary>
        public void Stop() { StopPlayback(); }

        public void StopPlayback() { }
        public void StartPlayback() { }
        public void StartRecording(int frameCount) { }
        public void StopRecording() { }
        public T GetBehaviour<T>() where T : StateMachineBehaviour { return null; }
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour { return new T[0]; }
        public Transform GetBoneTransform(HumanBodyBones humanBoneId) { return null; }
        public void SetLookAtPosition(Vector3 lookAtPosition) { }
        public void SetLookAtWeight(float weight) { }
        public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime) { }
    }

    public enum HumanBodyBones { Hips = 0, Head = 10, LastBone = 55 }
    public enum AvatarTarget { Root = 0, Body = 1, LeftFoot = 2, RightFoot = 3, LeftHand = 4, RightHand = 5 }

    public struct MatchTargetWeightMask
    {
        public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight) { this.positionXYZWeight = positionXYZWeight; this.rotationWeight = rotationWeight; }
        public Vector3 positionXYZWeight { get; set; }
        public float rotationWeight { get; set; }
    }

    public sealed class Avatar : Object
    {
        public bool isValid { get { return true; } }
        public bool isHuman { get { return false; } }
    }

    /// <summary>Script attached to animator states; the stand-in has no state machine, so its calls never come.</summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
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
        public int tangentMode { get; set; }
    }

    /// <summary>A curve of keys evaluated with cubic Hermite segments (the keys' tangents).</summary>
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { if (keys != null) { m_Keys.AddRange(keys); Sort(); } }

        public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
        public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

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

        public void SmoothTangents(int index, float weight) { }

        public float Evaluate(float time)
        {
            int n = m_Keys.Count;
            if (n == 0) return 0f;
            if (n == 1) return m_Keys[0].value;
            float start = m_Keys[0].time, end = m_Keys[n - 1].time;
            float span = end - start;
            if (span > 0f)
            {
                if (time > end) time = Wrap(time, start, span, postWrapMode);
                else if (time < start) time = Wrap(time, start, span, preWrapMode);
            }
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

        private static float Wrap(float time, float start, float span, WrapMode mode)
        {
            switch (mode)
            {
                case WrapMode.Loop: return start + Mathf.Repeat(time - start, span);
                case WrapMode.PingPong: return start + Mathf.PingPong(time - start, span);
                default: return time;
            }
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
