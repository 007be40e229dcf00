// Part of the Unity engine stand-in: scenes, built from the scene table the host registers (EngineHost.RegisterScene).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        internal string m_Name;
        internal int m_BuildIndex;
        internal int m_Handle;

        public string name { get { return m_Name; } }
        public int buildIndex { get { return m_Name == null ? -1 : m_BuildIndex; } }
        /// <summary>
        /// Only the active scene counts as loaded here, because an additive load just adds objects
        /// to it; in Unity every loaded scene reports true, not only the active one.
        /// </summary>
        public bool isLoaded { get { return m_Name != null && m_Handle == SceneManager.s_Active.m_Handle; } }
        public bool IsValid() { return m_Name != null; }

        /// <summary>The scene's root objects (those kept by DontDestroyOnLoad are not in it).</summary>
        public GameObject[] GetRootGameObjects()
        {
            if (!isLoaded) return new GameObject[0];
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.SceneRoots())
                if (!go.m_DontDestroyOnLoad) list.Add(go);
            return list.ToArray();
        }

        public bool Equals(Scene other) { return m_Handle == other.m_Handle; }
        public override bool Equals(object other) { return other is Scene s && Equals(s); }
        public override int GetHashCode() { return m_Handle; }
        public static bool operator ==(Scene a, Scene b) { return a.m_Handle == b.m_Handle; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Handle != b.m_Handle; }
    }

    public static class SceneManager
    {
        internal static readonly List<KeyValuePair<string, Action>> s_Table = new List<KeyValuePair<string, Action>>();
        internal static Scene s_Active;
        private static int s_NextHandle;
        private static string s_PendingName;
        private static LoadSceneMode s_PendingMode;
        private static AsyncOperation s_PendingOp;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCountInBuildSettings { get { return s_Table.Count; } }

        public static Scene GetActiveScene() { return s_Active; }

        internal static int IndexOf(string name)
        {
            for (int i = 0; i < s_Table.Count; i++) if (s_Table[i].Key == name) return i;
            return -1;
        }

        internal static void Register(string name, Action build)
        {
            int i = IndexOf(name);
            if (i >= 0) s_Table[i] = new KeyValuePair<string, Action>(name, build);
            else s_Table.Add(new KeyValuePair<string, Action>(name, build));
        }

        private static string NameAt(int index)
        {
            return index >= 0 && index < s_Table.Count ? s_Table[index].Key : null;
        }

        /// <summary>Loads the scene at the end of the current frame (as the engine does).</summary>
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (IndexOf(sceneName) < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Queue(sceneName, mode, null);
        }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            string n = NameAt(sceneBuildIndex);
            if (n == null) { Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded."); return; }
            LoadScene(n, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (IndexOf(sceneName) < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            // Progress is 0.9 at once, where Unity's rises from 0 and stops at 0.9 only while
            // allowSceneActivation is false.
            op.m_Progress = 0.9f;
            Queue(sceneName, mode, op);
            return op;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            string n = NameAt(sceneBuildIndex);
            if (n == null) { Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded."); return null; }
            return LoadSceneAsync(n, mode);
        }

        private static void Queue(string name, LoadSceneMode mode, AsyncOperation op)
        {
            // A newer request replaces a pending one, which is marked done without loading; Unity
            // runs queued async loads in turn.
            if (s_PendingOp != null && s_PendingOp != op) s_PendingOp.Complete();
            s_PendingName = name;
            s_PendingMode = mode;
            s_PendingOp = op;
            if (!Engine.s_InFrame && op == null) RunPendingLoad();
        }

        /// <summary>Called at the end of each frame: performs a requested load.</summary>
        internal static void RunPendingLoad()
        {
            if (s_PendingName == null) return;
            if (s_PendingOp != null && !s_PendingOp.m_AllowSceneActivation) return;
            string name = s_PendingName;
            LoadSceneMode mode = s_PendingMode;
            AsyncOperation op = s_PendingOp;
            s_PendingName = null;
            s_PendingOp = null;
            LoadNow(name, mode);
            if (op != null) op.Complete();
        }

        internal static void LoadNow(string name, LoadSceneMode mode)
        {
            int index = IndexOf(name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            // An additive load makes no new Scene. Its objects join the active scene, and
            // sceneLoaded receives the active scene, where Unity gives that load a scene of its
            // own.
            if (mode == LoadSceneMode.Single)
            {
                Engine.DestroySceneObjects();
                s_Active = new Scene { m_Name = name, m_BuildIndex = index, m_Handle = ++s_NextHandle };
                Time.MarkLevelLoad();
            }
            Action build = s_Table[index].Value;
            if (build != null)
            {
                try { SerializedFill.Build(build); }
                catch (Exception e) { Debug.LogException(e); }
            }
            if (sceneLoaded != null) sceneLoaded(s_Active, mode);
            if (mode == LoadSceneMode.Single) Engine.SendToAll("OnLevelWasLoaded", index);
        }

        internal static void Reset()
        {
            s_Active = default(Scene);
            s_PendingName = null;
            s_PendingOp = null;
            sceneLoaded = null;
        }
    }
}
