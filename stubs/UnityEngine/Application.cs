// Part of the Unity engine stand-in: Application (platform, paths set by the host, Quit and OpenURL recorded).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = 18
    }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event Action quitting;
        public static event Action<bool> focusChanged;

        internal static void RaiseLogMessage(string msg, LogType type)
        {
            LogCallback cb = logMessageReceived;
            if (cb != null) cb(msg, "", type);
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isFocused { get { return true; } }
        public static bool runInBackground { get; set; }
        public static string version { get; set; } = "1.0.0";
        public static string unityVersion { get { return "5.6.0f3"; } }
        public static string productName { get; set; } = "Game";
        public static string companyName { get; set; } = "Company";
        public static string identifier { get; set; } = "com.company.game";
        public static string bundleIdentifier { get { return identifier; } }
        public static string cloudProjectId { get { return ""; } }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        public static bool genuine { get { return true; } }
        public static bool genuineCheckAvailable { get { return false; } }

        /// <summary>The engine's Pro licence (the stand-in has none).</summary>
        public static bool HasProLicense() { return false; }

        internal static string s_PersistentDataPath;
        internal static string s_TemporaryCachePath;

        /// <summary>A folder of the run (EngineHost.PersistentDataPath; by default a temporary folder).</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                    s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId, "persistent");
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                if (s_TemporaryCachePath == null) s_TemporaryCachePath = Path.Combine(Path.GetDirectoryName(persistentDataPath), "cache");
                Directory.CreateDirectory(s_TemporaryCachePath);
                return s_TemporaryCachePath;
            }
        }

        /// <summary>The game's data folder (EngineHost.DataPath).</summary>
        public static string dataPath { get { return EngineHost.DataPath; } }

        public static string streamingAssetsPath { get { return Path.Combine(EngineHost.DataPath, "StreamingAssets"); } }

        public static string absoluteURL { get { return ""; } }

        // ---- quit and URLs, recorded for the host ----

        internal static bool s_QuitRequested;
        internal static string s_LastOpenedUrl;

        public static void Quit()
        {
            if (s_QuitRequested) return;
            s_QuitRequested = true;
            Action q = quitting;
            if (q != null) q();
            Engine.SendToAll("OnApplicationQuit", null);
        }

        public static void Quit(int exitCode) { Quit(); }

        public static void OpenURL(string url) { s_LastOpenedUrl = url; }

        public static void CaptureScreenshot(string filename) { }
        public static void CaptureScreenshot(string filename, int superSize) { }

        [Obsolete("use SceneManager.LoadScene")]
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

        [Obsolete("use SceneManager.GetActiveScene().name")]
        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }

        internal static void RaiseFocus(bool focus)
        {
            Action<bool> f = focusChanged;
            if (f != null) f(focus);
        }

        internal static void Reset()
        {
            s_QuitRequested = false;
            s_LastOpenedUrl = null;
            logMessageReceived = null;
            quitting = null;
            focusChanged = null;
            targetFrameRate = -1;
        }
    }
}
