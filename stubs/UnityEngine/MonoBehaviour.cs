// Part of the Unity engine stand-in: MonoBehaviour (life cycle, Invoke, coroutines) and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_EnableCalled;
        internal bool m_Started;
        internal bool m_StartQueued;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        public static void print(object message) { Debug.Log(message); }

        // ---- Invoke ----

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // Negative repeat rates are clamped to zero here without complaint, whereas Unity
            // throws a UnityException for any nonzero rate at or below 0.00001.
            Engine.AddInvoke(this, methodName, time, Math.Max(0f, repeatRate));
        }

        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public bool IsInvoking() { return Engine.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Messaging.CallForEnumerator(this, methodName, value);
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, routine); }
        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, routine); }
        public void StopCoroutine(string methodName) { Coroutines.Stop(this, methodName); }
        public void StopAllCoroutines() { Coroutines.StopAll(this); }
    }

    /// <summary>A data object outside the scene; created with CreateInstance, fields filled like a component's.</summary>
    public class ScriptableObject : Object
    {
        internal bool m_Filled;

        public ScriptableObject() { }

        public static ScriptableObject CreateInstance(Type type)
        {
            return Engine.CreateScriptableObject(type);
        }

        public static ScriptableObject CreateInstance(string className)
        {
            Type t = TypeIndex.Find(className, typeof(ScriptableObject));
            // An unknown class name gives null silently here; Unity also returns null but logs
            // that no script with that name exists.
            return t == null ? null : Engine.CreateScriptableObject(t);
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)Engine.CreateScriptableObject(typeof(T));
        }

    }
}
