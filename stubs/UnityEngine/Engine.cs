// Part of the Unity engine stand-in: the internal runtime (object registry, life cycle, frame loop, destroy, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The stand-in's runtime: every object, the life-cycle calls and one frame of the player loop.</summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<ScriptableObject> s_ScriptableObjects = new List<ScriptableObject>();
        private static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        private static readonly List<PendingDestroy> s_PendingDestroy = new List<PendingDestroy>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        internal static bool s_InFrame;

        private struct PendingDestroy
        {
            public Object obj;
            public float due;   // < 0: at the end of the frame
        }

        private sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeat;
            public bool cancelled;
        }

        // ---- registry ----

        internal static void RegisterGameObject(GameObject go) { s_GameObjects.Add(go); }

        /// <summary>Live GameObjects of the scene (not templates), in creation order.</summary>
        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            for (int i = 0; i < s_GameObjects.Count; i++)
            {
                GameObject go = s_GameObjects[i];
                if (!go.m_Destroyed && !go.m_IsAsset) yield return go;
            }
        }

        internal static IEnumerable<Object> FindLiveObjects(Type type, bool includeInactive)
        {
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                foreach (GameObject go in LiveGameObjects())
                    if (includeInactive || go.activeInHierarchy) yield return go;
                if (type == typeof(GameObject)) yield break;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object))
            {
                for (int i = 0; i < s_ScriptableObjects.Count; i++)
                {
                    ScriptableObject so = s_ScriptableObjects[i];
                    if (!so.m_Destroyed && type.IsInstanceOfType(so)) yield return so;
                }
                if (type != typeof(Object)) yield break;
            }
            if (typeof(Component).IsAssignableFrom(type) || type.IsInterface || type == typeof(Object))
            {
                foreach (GameObject go in LiveGameObjects())
                {
                    if (!includeInactive && !go.activeInHierarchy) continue;
                    foreach (Component c in go.m_Components)
                        if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
                }
            }
        }

        internal static int RootIndex(Transform t)
        {
            int i = 0;
            foreach (GameObject go in LiveGameObjects())
            {
                if (go.m_Transform.m_Parent != null) continue;
                if (go.m_Transform == t) return i;
                i++;
            }
            return 0;
        }

        internal static List<GameObject> SceneRoots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in LiveGameObjects())
                if (go.m_Transform.m_Parent == null) roots.Add(go);
            return roots;
        }

        internal static void SetAssetFlag(GameObject go, bool asset)
        {
            go.m_IsAsset = asset;
            foreach (Transform c in go.m_Transform.m_Children) SetAssetFlag(c.m_GameObject, asset);
        }

        // ---- components ----

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null) { Debug.LogError("AddComponent: the type is null"); return null; }
            if (go.m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed.");
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            {
                Debug.LogError("AddComponent: '" + type.Name + "' is not a component class that can be added");
                return null;
            }
            if (type == typeof(Transform)) return go.m_Transform;
            // DisallowMultipleComponent is not checked here, so a second copy of such a script is
            // added, whereas Unity refuses it, logs an error and returns null.
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && go.GetComponent(req) == null) AddComponent(go, req);
            Component c = CreateRaw(go, type);
            if (c == null) return null;
            SerializedFill.Fill(c);
            if (!c.m_Destroyed && go.activeInHierarchy) ActivateComponent(c);
            return c;
        }

        /// <summary>Creates the component and attaches it, without filling or life-cycle calls.</summary>
        internal static Component CreateRaw(GameObject go, Type type)
        {
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
            return c;
        }

        internal static ScriptableObject CreateScriptableObject(Type type)
        {
            if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type))
            {
                Debug.LogError("CreateInstance: '" + (type == null ? "null" : type.Name) + "' is not a ScriptableObject class");
                return null;
            }
            ScriptableObject so;
            try
            {
                so = (ScriptableObject)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            so.name = "";
            s_ScriptableObjects.Add(so);
            SerializedFill.Fill(so);
            Messaging.CallLife(so, "Awake");
            Messaging.CallLife(so, "OnEnable");
            return so;
        }

        // ---- life cycle ----

        internal static void ActivateComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.m_Destroyed) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messaging.CallLife(mb, "Awake");
                if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
            }
            if (mb.m_Enabled && !mb.m_EnableCalled)
            {
                mb.m_EnableCalled = true;
                Messaging.CallLife(mb, "OnEnable");
                QueueStart(mb);
            }
        }

        internal static void DeactivateComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            Coroutines.StopAll(mb);
            if (mb.m_EnableCalled)
            {
                mb.m_EnableCalled = false;
                Messaging.CallLife(mb, "OnDisable");
            }
        }

        internal static void QueueStart(MonoBehaviour mb)
        {
            if (mb.m_Started || mb.m_StartQueued) return;
            mb.m_StartQueued = true;
            s_StartQueue.Add(mb);
        }

        /// <summary>The object's activeInHierarchy changed: Awake/OnEnable or OnDisable through its subtree.</summary>
        internal static void ActivationChanged(GameObject go, bool active)
        {
            Walk(go, active, true);
        }

        private static void Walk(GameObject g, bool active, bool isRoot)
        {
            if (g.m_Destroyed) return;
            if (!isRoot && !g.m_ActiveSelf) return;
            if (g.activeInHierarchy != active) return;
            foreach (Component c in g.m_Components.ToArray())
            {
                if (c.m_Destroyed || g.activeInHierarchy != active) continue;
                if (active) ActivateComponent(c); else DeactivateComponent(c);
            }
            foreach (Transform child in g.m_Transform.m_Children.ToArray())
                if (child.m_Parent == g.m_Transform) Walk(child.m_GameObject, active, false);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.m_Destroyed || mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy) return;
            if (mb.m_Enabled)
            {
                if (!mb.m_Awoken) { ActivateComponent(mb); return; }
                if (!mb.m_EnableCalled)
                {
                    mb.m_EnableCalled = true;
                    Messaging.CallLife(mb, "OnEnable");
                    QueueStart(mb);
                }
            }
            else if (mb.m_EnableCalled)
            {
                mb.m_EnableCalled = false;
                Messaging.CallLife(mb, "OnDisable");
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj.m_DestroyPending) return;
            if (obj is GameObject go && go.m_IsAsset && go.m_Transform.m_Parent == null && !s_InFrame && t <= 0f)
            {
                DestroyNow(obj);
                return;
            }
            obj.m_DestroyPending = t <= 0f;
            s_PendingDestroy.Add(new PendingDestroy { obj = obj, due = t <= 0f ? -1f : Time.time + t });
        }

        private static void RunPendingDestroys()
        {
            for (int pass = 0; pass < 8 && s_PendingDestroy.Count > 0; pass++)
            {
                List<PendingDestroy> now = new List<PendingDestroy>();
                for (int i = s_PendingDestroy.Count - 1; i >= 0; i--)
                {
                    PendingDestroy p = s_PendingDestroy[i];
                    if (p.due < 0f || p.due <= Time.time + 1E-5f)
                    {
                        now.Insert(0, p);
                        s_PendingDestroy.RemoveAt(i);
                    }
                }
                if (now.Count == 0) break;
                foreach (PendingDestroy p in now) DestroyNow(p.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            obj.m_DestroyPending = true;
            switch (obj)
            {
                case GameObject go:
                    DestroyGameObject(go);
                    break;
                case Transform t:
                    if (t.m_GameObject != null && !t.m_GameObject.m_Destroyed)
                    {
                        obj.m_DestroyPending = false;
                        Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
                        return;
                    }
                    t.m_Destroyed = true;
                    break;
                case Component c:
                    DestroyComponent(c);
                    break;
                case ScriptableObject so:
                    Messaging.CallLife(so, "OnDisable");
                    Messaging.CallLife(so, "OnDestroy");
                    so.m_Destroyed = true;
                    s_ScriptableObjects.Remove(so);
                    so.OnEngineDestroy();
                    break;
                default:
                    obj.m_Destroyed = true;
                    obj.OnEngineDestroy();
                    break;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb) TearDown(mb);
            c.m_Destroyed = true;
            c.OnEngineDestroy();
            if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
        }

        /// <summary>A script's end before it is marked destroyed: coroutines and Invokes stop, OnDisable, OnDestroy.</summary>
        private static void TearDown(MonoBehaviour mb)
        {
            Coroutines.StopAll(mb);
            CancelInvoke(mb, null);
            if (mb.m_EnableCalled)
            {
                mb.m_EnableCalled = false;
                Messaging.CallLife(mb, "OnDisable");
            }
            if (mb.m_Awoken) Messaging.CallLife(mb, "OnDestroy");
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.activeInHierarchy) DisableTree(go);
            DestroyTree(go);
            Transform t = go.m_Transform;
            if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
        }

        private static void DisableTree(GameObject g)
        {
            if (!g.m_ActiveSelf) return;
            foreach (Component c in g.m_Components.ToArray()) DeactivateComponent(c);
            foreach (Transform child in g.m_Transform.m_Children.ToArray()) DisableTree(child.m_GameObject);
        }

        private static void DestroyTree(GameObject g)
        {
            if (g.m_Destroyed) return;
            g.m_DestroyPending = true;
            foreach (Component c in g.m_Components.ToArray())
                if (!c.m_Destroyed && c is MonoBehaviour mb) TearDown(mb);
            foreach (Transform child in g.m_Transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            foreach (Component c in g.m_Components)
            {
                if (c.m_Destroyed) continue;
                c.m_Destroyed = true;
                c.OnEngineDestroy();
            }
            g.m_Destroyed = true;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { target = mb, method = method, due = Time.time + Math.Max(0f, time), repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (e.target == (object)mb && (method == null || e.method == method)) e.cancelled = true;
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (!e.cancelled && e.target == (object)mb && (method == null || e.method == method)) return true;
            return false;
        }

        private static void RunInvokes()
        {
            float now = Time.time + 1E-5f;
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.cancelled || e.due > now) continue;
                if (e.target.m_Destroyed) { e.cancelled = true; continue; }
                if (e.repeat >= 0f) e.due += e.repeat; else e.cancelled = true;
                Messaging.CallByName(e.target, e.method);
            }
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        // ---- the frame ----

        internal static void RunStarts()
        {
            for (int pass = 0; pass < 16 && s_StartQueue.Count > 0; pass++)
            {
                MonoBehaviour[] q = s_StartQueue.ToArray();
                s_StartQueue.Clear();
                foreach (MonoBehaviour mb in q)
                {
                    mb.m_StartQueued = false;
                    if (mb.m_Destroyed || mb.m_Started || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = true;
                    object r = Messaging.CallLife(mb, "Start");
                    if (r is IEnumerator e && !mb.m_Destroyed) Coroutines.Start(mb, e, null);
                }
            }
        }

        private static void CallOnStarted(string message)
        {
            int n = s_Behaviours.Count;
            for (int i = 0; i < n && i < s_Behaviours.Count; i++)
            {
                MonoBehaviour mb = s_Behaviours[i];
                if (mb.m_Started && !mb.m_Destroyed && mb.m_EnableCalled && mb.m_Enabled && mb.m_GameObject.activeInHierarchy)
                    Messaging.CallLife(mb, message);
            }
        }

        /// <summary>One frame of the player loop.</summary>
        internal static void Frame()
        {
            s_InFrame = true;
            try
            {
                Time.BeginFrame();
                // Destroys asked between frames (the host's input, e.g. a tap) are done first: Unity takes input
                // within a frame and destroys at that frame's end, before the coroutines it started resume.
                RunPendingDestroys();
                RunStarts();
                // FixedUpdate is sent exactly once per frame, before Update, with no physics step;
                // Unity sends it once per fixed timestep, which can be zero or several times a
                // frame. Rendering and OnGUI are not part of this loop.
                CallOnStarted("FixedUpdate");
                Coroutines.ResumePass(Coroutines.Phase.FixedUpdate);
                CallOnStarted("Update");
                Coroutines.ResumePass(Coroutines.Phase.Update);
                RunInvokes();
                CallOnStarted("LateUpdate");
                Coroutines.ResumePass(Coroutines.Phase.EndOfFrame);
                RunPendingDestroys();
                UnityEngine.SceneManagement.SceneManager.RunPendingLoad();
                RunPendingDestroys();
                Compact();
                Time.EndFrame();
            }
            finally
            {
                s_InFrame = false;
            }
        }

        private static void Compact()
        {
            s_GameObjects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        /// <summary>Destroys every object (templates too) and forgets pending work.</summary>
        internal static void DestroyAll()
        {
            foreach (GameObject go in s_GameObjects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            foreach (ScriptableObject so in s_ScriptableObjects.ToArray()) DestroyNow(so);
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_ScriptableObjects.Clear();
            s_StartQueue.Clear();
            s_PendingDestroy.Clear();
            s_Invokes.Clear();
            Coroutines.Clear();
        }

        /// <summary>Destroys the scene's root objects but those kept by DontDestroyOnLoad (a scene change).</summary>
        internal static void DestroySceneObjects()
        {
            foreach (GameObject go in SceneRoots())
                if (!go.m_DontDestroyOnLoad) DestroyNow(go);
            Compact();
        }

        internal static void SendToAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_GameObject != null && mb.m_GameObject.activeInHierarchy && !mb.m_GameObject.m_IsAsset)
                    Messaging.CallWithArg(mb, message, arg);
        }
    }
}
