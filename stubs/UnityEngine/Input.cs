// Part of the Unity engine stand-in: Input (the host's touches, mouse up, no keys), the on-screen keyboard, Screen, SystemInfo, Handheld.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
    public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Menu = 319, Mouse0 = 323, Mouse1 = 324
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Device input: the touches the host puts on the screen (EngineHost.SetTouches), no keys, the mouse up at
    /// the screen centre.</summary>
    public static class Input
    {
        internal static Touch[] s_Touches = new Touch[0];

        /// <summary>
        /// The position comes from the reported screen size, so with the starting 1280x720 it is
        /// always (640, 360, 0), while Unity gives the pointer's real position.
        /// </summary>
        public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f); } }
        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }

        internal static void Reset()
        {
            TouchScreenKeyboard.s_Current = null;
            s_Touches = new Touch[0];
        }
    }

    public enum TouchScreenKeyboardType
    {
        Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5,
        NamePhonePad = 6, EmailAddress = 7, NintendoNetworkAccount = 8, Social = 9, Search = 10
    }

    /// <summary>The on-screen keyboard: open until the host types into it (EngineHost.SubmitKeyboard) or cancels it.</summary>
    public sealed class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard s_Current;
        private bool m_Done;
        private bool m_Canceled;

        private TouchScreenKeyboard(string text, TouchScreenKeyboardType type, bool multiline, bool secure, string placeholder)
        {
            this.text = text ?? "";
            this.type = type;
            this.multiline = multiline;
            this.secure = secure;
            this.placeholder = placeholder;
        }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            if (s_Current != null && !s_Current.m_Done) s_Current.Finish(null, true);
            s_Current = new TouchScreenKeyboard(text, keyboardType, multiline, secure, textPlaceholder);
            return s_Current;
        }

        public string text { get; set; }
        public bool done { get { return m_Done; } }
        public bool wasCanceled { get { return m_Canceled; } }
        public TouchScreenKeyboardType type { get; private set; }
        public bool multiline { get; private set; }
        public bool secure { get; private set; }
        public string placeholder { get; private set; }

        internal void Finish(string newText, bool cancel)
        {
            if (newText != null) text = newText;
            m_Done = true;
            m_Canceled = cancel;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        private static int s_Width = 1280;
        private static int s_Height = 720;

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;

        /// <summary>Sets the size Screen.width/height report (1280x720 at the start).</summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = Math.Max(1, width);
            s_Height = Math.Max(1, height);
            fullScreen = fullscreen;
        }

        /// <summary>The same, with a preferred refresh rate that the stand-in ignores.</summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            SetResolution(width, height, fullscreen);
        }

        internal static void Reset()
        {
            s_Width = 1280;
            s_Height = 720;
            orientation = ScreenOrientation.LandscapeLeft;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// All three values are fixed strings in this stub, while Unity reads them from the device
        /// the program runs on.
        /// </summary>
        public static string deviceModel { get { return "StandIn Device"; } }
        public static string deviceUniqueIdentifier { get { return "00000000000000000000000000000000"; } }
        public static string operatingSystem { get { return "Android OS 8.0.0 / API-26"; } }
    }

    /// <summary>Device services: a movie is not played (the call records the path and returns at once).</summary>
    public static class Handheld
    {
        internal static string s_LastMovie;
        public static bool PlayFullScreenMovie(string path) { s_LastMovie = path; return true; }
        public static bool PlayFullScreenMovie(string path, Color bgColor) { s_LastMovie = path; return true; }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { s_LastMovie = path; return true; }
    }
}
