// Part of the Unity engine stand-in: coroutines, yield instructions and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal string m_MethodName;
        internal bool m_Done;
        internal Coroutines.Phase m_Phase;
        internal int m_WaitFrame;
        internal float m_WaitUntil;
        internal object m_Waiting;          // the yielded object being waited on
        internal Coroutine m_NestedChild;   // child started by yielding an IEnumerator
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>A yield that waits while keepWaiting is true (checked once a frame).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    /// <summary>An asynchronous operation; the stand-in's operations complete within a frame.</summary>
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Only isDone, progress and allowSceneActivation exist here; Unity's AsyncOperation also
        /// has a completed event and a priority, which this class lacks.
        /// </summary>
        internal bool m_IsDone;
        internal float m_Progress;
        internal bool m_AllowSceneActivation = true;

        public bool isDone { get { return m_IsDone; } }
        public float progress { get { return m_IsDone ? 1f : m_Progress; } }

        /// <summary>While false, a scene load waits at progress 0.9.</summary>
        public bool allowSceneActivation
        {
            get { return m_AllowSceneActivation; }
            set { m_AllowSceneActivation = value; }
        }

        internal void Complete()
        {
            m_IsDone = true;
            m_Progress = 1f;
        }
    }

    /// <summary>The coroutine scheduler.</summary>
    internal static class Coroutines
    {
        internal enum Phase { Update, FixedUpdate, EndOfFrame, Seconds, Custom, Async, Child, None }

        private static readonly List<Coroutine> s_Running = new List<Coroutine>();
        private const int MaxImmediateSteps = 100000;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.m_Destroyed) return null;
            if (owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = methodName, m_Phase = Phase.None };
            s_Running.Add(co);
            owner.m_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        /// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
        private static void Advance(Coroutine co)
        {
            // Unity puts no cap on this loop, so a coroutine that keeps yielding finished
            // coroutines or satisfied custom yields would run on within the frame; here, after
            // 100000 such immediate steps, it is parked until the next Update pass.
            for (int guard = 0; guard < MaxImmediateSteps; guard++)
            {
                if (co.m_Done) return;
                if (co.m_Owner.m_Destroyed) { Finish(co, false); return; }
                IEnumerator cur = co.m_Root;
                bool more;
                try
                {
                    more = cur.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co, false);
                    return;
                }
                if (co.m_Done) return;
                if (!more) { Finish(co, true); return; }
                if (!SetWait(co, cur.Current)) return;
            }
            Wait(co, Phase.Update);
        }

        private static void Wait(Coroutine co, Phase phase)
        {
            co.m_Phase = phase;
            co.m_WaitFrame = Time.frameCount;
        }

        /// <summary>Sets what the coroutine waits for; true when it may go on at once.</summary>
        private static bool SetWait(Coroutine co, object y)
        {
            co.m_Waiting = y;
            switch (y)
            {
                case null:
                    Wait(co, Phase.Update);
                    return false;
                case WaitForSeconds w:
                    Wait(co, Phase.Seconds);
                    co.m_WaitUntil = Time.time + w.m_Seconds;
                    return false;
                case WaitForEndOfFrame _:
                    Wait(co, Phase.EndOfFrame);
                    return false;
                case WaitForFixedUpdate _:
                    Wait(co, Phase.FixedUpdate);
                    return false;
                case Coroutine c:
                    if (c.m_Done) return true;
                    c.m_Waiters.Add(co);
                    Wait(co, Phase.Child);
                    return false;
                case CustomYieldInstruction cy:
                    bool keep;
                    try { keep = cy.keepWaiting; }
                    catch (Exception e) { Debug.LogException(e); Finish(co, false); return false; }
                    if (!keep) return true;
                    Wait(co, Phase.Custom);
                    return false;
                case AsyncOperation op:
                    Wait(co, Phase.Async);
                    return false;
                case IEnumerator e:
                    Coroutine child = Start(co.m_Owner, e, null);
                    if (child == null || child.m_Done) return true;
                    co.m_NestedChild = child;
                    child.m_Waiters.Add(co);
                    Wait(co, Phase.Child);
                    return false;
                default:
                    Wait(co, Phase.Update);
                    return false;
            }
        }

        private static void Finish(Coroutine co, bool completed)
        {
            if (co.m_Done) return;
            co.m_Done = true;
            co.m_Phase = Phase.None;
            s_Running.Remove(co);
            co.m_Owner.m_Coroutines.Remove(co);
            if (co.m_NestedChild != null && !co.m_NestedChild.m_Done) Finish(co.m_NestedChild, false);
            if (!completed) return;
            Coroutine[] waiters = co.m_Waiters.ToArray();
            co.m_Waiters.Clear();
            foreach (Coroutine w in waiters)
            {
                if (w.m_Done || w.m_Phase != Phase.Child) continue;
                if (w.m_NestedChild == co) w.m_NestedChild = null;
                w.m_Phase = Phase.None;
                Advance(w);
            }
        }

        /// <summary>Resumes the coroutines waiting for this point of the frame.</summary>
        internal static void ResumePass(Phase pass)
        {
            int frame = Time.frameCount;
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Done) continue;
                bool go = false;
                switch (co.m_Phase)
                {
                    case Phase.Update:
                        go = pass == Phase.Update && co.m_WaitFrame < frame;
                        break;
                    case Phase.Seconds:
                        go = pass == Phase.Update && co.m_WaitFrame < frame && Time.time + 1E-5f >= co.m_WaitUntil;
                        break;
                    case Phase.FixedUpdate:
                        // Frame sends this pass once per frame, so WaitForFixedUpdate resumes
                        // exactly once a frame, whereas Unity resumes it after each physics step,
                        // which can happen zero or several times in one frame.
                        go = pass == Phase.FixedUpdate && co.m_WaitFrame < frame;
                        break;
                    case Phase.EndOfFrame:
                        go = pass == Phase.EndOfFrame;
                        break;
                    case Phase.Custom:
                        if (pass == Phase.Update && co.m_WaitFrame < frame)
                        {
                            try { go = !((CustomYieldInstruction)co.m_Waiting).keepWaiting; }
                            catch (Exception e) { Debug.LogException(e); Finish(co, false); continue; }
                        }
                        break;
                    case Phase.Async:
                        go = pass == Phase.Update && co.m_WaitFrame < frame && ((AsyncOperation)co.m_Waiting).isDone;
                        break;
                }
                if (!go) continue;
                co.m_Phase = Phase.None;
                Advance(co);
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return;
            foreach (Coroutine co in owner.m_Coroutines.ToArray())
                if (co.m_Root == routine) Finish(co, false);
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine == null || routine.m_Owner != owner) return;
            Finish(routine, false);
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in owner.m_Coroutines.ToArray())
                if (co.m_MethodName == methodName) Finish(co, false);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in owner.m_Coroutines.ToArray()) Finish(co, false);
        }

        internal static void Clear()
        {
            foreach (Coroutine co in s_Running.ToArray()) co.m_Done = true;
            s_Running.Clear();
        }

        internal static int Count { get { return s_Running.Count; } }
    }
}
