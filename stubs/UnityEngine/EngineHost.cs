// Part of the Unity engine stand-in: EngineHost, the host's controls (NOT a Unity type: the player and the tests drive frames with it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Not a Unity type. The host of the stand-in (stubs/Player, tests) registers scenes, loads the first one and
    /// runs frames; Reset clears everything between runs in one process.
    /// </summary>
    public static class EngineHost
    {
        private static string s_DataPath;

        /// <summary>The game's data folder (Resources, AssetBundle folders, TextAssets). By default src/Resources
        /// of the repository, found by walking up from the program's folder to the folder holding src/Game.csproj.</summary>
        public static string DataPath
        {
            get
            {
                if (s_DataPath == null) s_DataPath = FindDefaultDataPath();
                return s_DataPath;
            }
            set { s_DataPath = value; Resources.ClearCache(); }
        }

        /// <summary>Application.persistentDataPath (PlayerPrefs live there); by default a temporary folder of the run.</summary>
        public static string PersistentDataPath
        {
            get { return Application.persistentDataPath; }
            set
            {
                Application.s_PersistentDataPath = value;
                Application.s_TemporaryCachePath = value == null ? null : Path.Combine(value, "cache");
                PlayerPrefs.Reload();
            }
        }

        /// <summary>Seconds per frame (default 1/30).</summary>
        public static float FrameStep
        {
            get { return Time.s_Step; }
            set { Time.s_Step = value > 0f ? value : 1f / 30f; }
        }

        /// <summary>Set once Application.Quit was called.</summary>
        public static bool QuitRequested { get { return Application.s_QuitRequested; } }

        /// <summary>The last URL given to Application.OpenURL.</summary>
        public static string LastOpenedUrl { get { return Application.s_LastOpenedUrl; } }

        /// <summary>Frames run since the start or the last Reset.</summary>
        public static int FrameCount { get { return Time.frameCount; } }

        /// <summary>Adds (or replaces) a scene; build creates the scene's root objects.</summary>
        public static void RegisterScene(string name, Action build)
        {
            UnityEngine.SceneManagement.SceneManager.Register(name, build);
        }

        /// <summary>Loads a registered scene at once (Awake and OnEnable run now; Start on the first Step).</summary>
        public static void LoadFirstScene(string name)
        {
            UnityEngine.SceneManagement.SceneManager.LoadNow(name, UnityEngine.SceneManagement.LoadSceneMode.Single);
        }

        /// <summary>Runs frames: pending Starts, FixedUpdate, Update, coroutines, Invokes, LateUpdate, end-of-frame yields,
        /// destroys, a requested scene load, then time advances by FrameStep.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        /// <summary>Runs as many frames as cover the given (unscaled) seconds.</summary>
        public static void RunSeconds(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.s_Step - 1E-4);
            Step(Math.Max(frames, 0));
        }

        /// <summary>Answers the game's Java calls (AndroidJavaObject/Class Call, CallStatic, Get, GetStatic): given the
        /// Java class name, the method or field name, the arguments and the expected return type, returns the value
        /// (null: the type's default). Unset: every call returns the default. Reset keeps it.</summary>
        public static Func<string, string, object[], Type, object> JavaCallHandler { get; set; }

        /// <summary>Completes assets made without a data file: called once for each prefab template and ScriptableObject
        /// that Resources.Load or an AssetBundle makes from no file, with its path (the Resources path, or the bundle's
        /// data-relative path + "/" + the asset name). The host fills in what the prefab or asset file would hold (its
        /// prefab table). Unset: the blank template or object stays. Reset keeps it.</summary>
        public static Action<string, Object> AssetMade { get; set; }

        /// <summary>Runs a build of the host's (a template, a prefab's contents): the scripts it adds are filled as a
        /// scene's or prefab's would be. Outside scene loads, Resources/AssetBundle assets and this, scripts added at
        /// run time are not filled, as in Unity.</summary>
        public static void Build(Action build)
        {
            SerializedFill.Build(build);
        }

        /// <summary>Names the assets of a bundle whose folder the data folder lacks, given the data-relative path its
        /// file names (e.g. "AssetBundle/Character/body_001"); null: none. Each is then made like any asset without a
        /// file (AssetMade completes it). Unset: such bundles are empty. Reset keeps it.</summary>
        public static Func<string, string[]> BundleAssets { get; set; }

        internal static void OnAssetMade(string path, Object asset)
        {
            Action<string, Object> host = AssetMade;
            if (host == null || path == null || asset == null) return;
            try { host(path, asset); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>The on-screen keyboard opened by the game and not finished yet, or null.</summary>
        public static TouchScreenKeyboard OpenKeyboard
        {
            get
            {
                TouchScreenKeyboard k = TouchScreenKeyboard.s_Current;
                return k != null && !k.done ? k : null;
            }
        }

        /// <summary>Types text into the open keyboard and closes it as done; false when none is open.</summary>
        public static bool SubmitKeyboard(string text)
        {
            TouchScreenKeyboard k = OpenKeyboard;
            if (k == null) return false;
            k.Finish(text ?? "", false);
            return true;
        }

        /// <summary>Closes the open keyboard as cancelled; false when none is open.</summary>
        public static bool CancelKeyboard()
        {
            TouchScreenKeyboard k = OpenKeyboard;
            if (k == null) return false;
            k.Finish(null, true);
            return true;
        }

        /// <summary>The fingers on the screen (Input.touches) from now until the next call; none lifts them all.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            Input.s_Touches = touches ?? new Touch[0];
        }

        /// <summary>Sends OnApplicationPause(paused) to every active script.</summary>
        public static void SetPaused(bool paused)
        {
            Engine.SendToAll("OnApplicationPause", paused);
        }

        /// <summary>Destroys every object and resets time, Random, the scene, the log flags, the quit flag and caches.
        /// The scene table, DataPath, PersistentDataPath (and so the PlayerPrefs file) and FrameStep stay.</summary>
        public static void Reset()
        {
            Engine.DestroyAll();
            UnityEngine.SceneManagement.SceneManager.Reset();
            Time.Reset();
            Random.InitState(Random.DefaultSeed);
            Debug.ResetLogger();
            Application.Reset();
            Resources.ClearCache();
            AssetBundle.UnloadAllAssetBundles(true);
            PlayerPrefs.Reload();
            Input.Reset();
            Screen.Reset();
            Social.Reset();
        }

        private static string FindDefaultDataPath()
        {
            string dir = AppContext.BaseDirectory;
            while (!string.IsNullOrEmpty(dir))
            {
                if (File.Exists(Path.Combine(dir, "src", "Game.csproj"))) return Path.Combine(dir, "src", "Resources");
                string parent = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                if (parent == dir) break;
                dir = parent;
            }
            return Path.Combine(AppContext.BaseDirectory, "Resources");
        }
    }

    /// <summary>Finds engine-object classes by simple or full name across the loaded assemblies (Resources prefabs,
    /// CreateInstance); a class outside the engine wins over an engine class of the same name.</summary>
    internal static class TypeIndex
    {
        private static readonly Dictionary<string, List<Type>> s_ByName = new Dictionary<string, List<Type>>();
        private static readonly HashSet<Assembly> s_Indexed = new HashSet<Assembly>();

        private static void IndexNewAssemblies()
        {
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic || !s_Indexed.Add(asm)) continue;
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null || t.IsAbstract || t.IsGenericTypeDefinition || !typeof(Object).IsAssignableFrom(t)) continue;
                    Add(t.Name, t);
                    if (t.FullName != t.Name) Add(t.FullName, t);
                }
            }
        }

        private static void Add(string key, Type t)
        {
            if (!s_ByName.TryGetValue(key, out List<Type> l)) s_ByName[key] = l = new List<Type>();
            l.Add(t);
        }

        internal static Type Find(string name, Type baseType)
        {
            if (string.IsNullOrEmpty(name)) return null;
            lock (s_ByName)
            {
                IndexNewAssemblies();
                if (!s_ByName.TryGetValue(name, out List<Type> list)) return null;
                Type found = null;
                foreach (Type t in list)
                {
                    if (!baseType.IsAssignableFrom(t)) continue;
                    if (found == null || (found.Assembly == typeof(Object).Assembly && t.Assembly != found.Assembly)) found = t;
                }
                return found;
            }
        }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException() { }
        public MissingReferenceException(string message) : base(message) { }
    }
}
