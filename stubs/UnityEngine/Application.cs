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

    public static class Application
    {
        /// <summary>
        /// Always Android here, where Unity returns the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// Always true here; Unity returns false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static string version { get; set; } = "1.0.0";
        public static string identifier { get; set; } = "com.example.game";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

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

        // ---- quit and URLs, recorded for the host ----

        internal static bool s_QuitRequested;
        internal static string s_LastOpenedUrl;

        public static void Quit()
        {
            if (s_QuitRequested) return;
            s_QuitRequested = true;
            Engine.SendToAll("OnApplicationQuit", null);
        }

        /// <summary>
        /// Only stores the address, while Unity passes it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { s_LastOpenedUrl = url; }

        /// <summary>
        /// Writes no file here, unlike Unity, which saves a screenshot under the given name.
        /// </summary>
        public static void CaptureScreenshot(string filename) { }
        public static void CaptureScreenshot(string filename, int superSize) { }

        internal static void Reset()
        {
            s_QuitRequested = false;
            s_LastOpenedUrl = null;
            targetFrameRate = -1;
        }
    }
}
