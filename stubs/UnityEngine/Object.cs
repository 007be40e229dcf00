// Part of the Unity engine stand-in: UnityEngine.Object (identity, names, Destroy, Instantiate, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of every engine object. A destroyed object compares equal to null, as in Unity.</summary>
    public class Object
    {
        internal static int s_NextId;
        internal int m_InstanceID;
        internal bool m_Destroyed;
        internal bool m_DestroyPending;
        private string m_Name;

        public Object()
        {
            m_InstanceID = ++s_NextId;
        }

        public virtual string name
        {
            // The stored name is still returned after the object is destroyed, unlike Unity, which
            // throws a MissingReferenceException when the name of a destroyed object is read.
            get { return m_Name ?? ""; }
            set { m_Name = value; }
        }

        public int GetInstanceID() { return m_InstanceID; }

        public override int GetHashCode() { return m_InstanceID; }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object)) return false;
            return CompareBaseObjects(this, o);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        private static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lhsNull = ReferenceEquals(lhs, null);
            bool rhsNull = ReferenceEquals(rhs, null);
            if (lhsNull && rhsNull) return true;
            if (rhsNull) return lhs.m_Destroyed;
            if (lhsNull) return rhs.m_Destroyed;
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
        public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
        public static implicit operator bool(Object exists) { return !CompareBaseObjects(exists, null); }

        // ---- Destroy ----

        /// <summary>Destroys the object at the end of the current frame (or after t seconds).</summary>
        public static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // allowDestroyingAssets is ignored, so any object is destroyed at once, unlike Unity,
            // which refuses to destroy an asset unless that flag is true and logs an error
            // instead.
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            Engine.DestroyNow(obj);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        /// <summary>Keeps the object's root across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component c) go = c.gameObject;
            if (go == null) return;
            // A child or one of its components marks its root, unlike Unity, which applies
            // DontDestroyOnLoad only to root objects (or components on them) and warns for any
            // other.
            go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        // ---- Instantiate ----

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Instantiate(original, parent, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Cloner.Instantiate(original, parent, instantiateInWorldSpace, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, null, true, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Cloner.Instantiate(original, parent, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, true, position, rotation);
        }

        // ---- Find ----

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.FindLiveObjects(type, false)) return o;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return new List<Object>(Engine.FindLiveObjects(type, false)).ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Engine.FindLiveObjects(typeof(T), false)) list.Add((T)o);
            return list.ToArray();
        }

        /// <summary>Instantiate of an asset that is not a GameObject or ScriptableObject: a copy of its state.</summary>
        internal virtual Object CloneAsset()
        {
            Object o = (Object)MemberwiseClone();
            o.m_InstanceID = ++s_NextId;
            o.m_Destroyed = false;
            o.m_DestroyPending = false;
            return o;
        }

        /// <summary>Called by the engine when the object is destroyed (built-in types release state here).</summary>
        internal virtual void OnEngineDestroy() { }
    }
}
