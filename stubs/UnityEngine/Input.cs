// Part of the Unity engine stand-in: Input (no touches, mouse up, no keys), the on-screen keyboard, Screen, SystemInfo, Handheld.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum TouchType { Direct = 0, Indirect = 1, Stylus = 2 }
    public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }
    public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
    public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Menu = 319
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
        public float maximumPossiblePressure { get; set; }
        public TouchType type { get; set; }
        public float radius { get; set; }
        public float radiusVariance { get; set; }
        public float altitudeAngle { get; set; }
        public float azimuthAngle { get; set; }
    }

    /// <summary>No device input: no touches, no keys, the mouse up at the screen centre.</summary>
    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static bool mousePresent { get { return false; } }
        public static bool touchSupported { get { return true; } }
        public static bool anyKey { get { return false; } }
        public static bool anyKeyDown { get { return false; } }
        public static string inputString { get { return ""; } }
        public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f); } }
        public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Vector3 acceleration { get { return new Vector3(0f, -1f, 0f); } }
        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }
        public static bool compensateSensors { get; set; } = true;
        public static Compass compass { get; } = new Compass();
        public static Gyroscope gyro { get; } = new Gyroscope();
        public static IMECompositionMode imeCompositionMode { get; set; }
        public static string compositionString { get { return ""; } }

        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKey(string name) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKeyUp(string name) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }
        public static void ResetInputAxes() { }

        internal static void Reset() { TouchScreenKeyboard.s_Current = null; }
    }

    public enum IMECompositionMode { Auto = 0, On = 1, Off = 2 }

    public sealed class Compass
    {
        public bool enabled { get; set; }
        public float magneticHeading { get { return 0f; } }
        public float trueHeading { get { return 0f; } }
    }

    public sealed class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude { get { return Quaternion.identity; } }
        public Vector3 rotationRate { get { return Vector3.zero; } }
        public Vector3 gravity { get { return new Vector3(0f, -1f, 0f); } }
    }

    public enum TouchScreenKeyboardType
    {
        Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5,
        NamePhonePad = 6, EmailAddress = 7, NintendoNetworkAccount = 8, Social = 9, Search = 10
    }

    /// <summary>The on-screen keyboard: open until the host types into it (EngineHost.SubmitKeyboard) or it is closed.</summary>
    public sealed class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard s_Current;

        public enum Status { Visible = 0, Done = 1, Canceled = 2, LostFocus = 3 }

        private TouchScreenKeyboard(string text, TouchScreenKeyboardType type, bool multiline, bool secure, string placeholder)
        {
            this.text = text ?? "";
            this.type = type;
            this.multiline = multiline;
            this.secure = secure;
            this.placeholder = placeholder;
            active = true;
            status = Status.Visible;
        }

        public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default, true, false, false, false, ""); }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) { return Open(text, keyboardType, true, false, false, false, ""); }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection) { return Open(text, keyboardType, autocorrection, false, false, false, ""); }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline) { return Open(text, keyboardType, autocorrection, multiline, false, false, ""); }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) { return Open(text, keyboardType, autocorrection, multiline, secure, false, ""); }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert) { return Open(text, keyboardType, autocorrection, multiline, secure, alert, ""); }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            if (s_Current != null && s_Current.status == Status.Visible) s_Current.status = Status.LostFocus;
            s_Current = new TouchScreenKeyboard(text, keyboardType, multiline, secure, textPlaceholder);
            return s_Current;
        }

        public static bool isSupported { get { return true; } }
        public static bool hideInput { get; set; }
        public static bool visible { get { return s_Current != null && s_Current.active; } }
        public static Rect area { get { return new Rect(0f, 0f, 0f, 0f); } }

        public string text { get; set; }
        public bool active { get; set; }
        public Status status { get; internal set; }
        public bool done { get { return status != Status.Visible; } }
        public bool wasCanceled { get { return status == Status.Canceled; } }
        public TouchScreenKeyboardType type { get; private set; }
        public bool multiline { get; private set; }
        public bool secure { get; private set; }
        public string placeholder { get; private set; }
        public int characterLimit { get; set; }
        public bool canGetSelection { get { return false; } }

        internal void Finish(string newText, bool cancel)
        {
            if (newText != null) text = newText;
            status = cancel ? Status.Canceled : Status.Done;
            active = false;
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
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
        public static float dpi { get { return 320f; } }
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static Resolution currentResolution { get { return new Resolution { width = s_Width, height = s_Height, refreshRate = 60 }; } }
        public static Resolution[] resolutions { get { return new[] { currentResolution }; } }
        public static Rect safeArea { get { return new Rect(0f, 0f, s_Width, s_Height); } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = Math.Max(1, width);
            s_Height = Math.Max(1, height);
            fullScreen = fullscreen;
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }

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
        public const string unsupportedIdentifier = "n/a";
        public static string deviceModel { get { return "StandIn Device"; } }
        public static string deviceName { get { return "stand-in"; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string deviceUniqueIdentifier { get; set; } = "00000000000000000000000000000000";
        public static string operatingSystem { get { return "Android OS 8.0.0 / API-26"; } }
        public static OperatingSystemFamily operatingSystemFamily { get { return OperatingSystemFamily.Linux; } }
        public static int systemMemorySize { get { return 4096; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static string graphicsDeviceName { get { return "stand-in"; } }
        public static string graphicsDeviceVendor { get { return "stand-in"; } }
        public static string graphicsDeviceVersion { get { return "OpenGL ES 3.0"; } }
        public static int graphicsShaderLevel { get { return 35; } }
        public static int maxTextureSize { get { return 4096; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string processorType { get { return "ARMv7"; } }
        public static int processorFrequency { get { return 2000; } }
        public static bool supportsGyroscope { get { return false; } }
        public static bool supportsVibration { get { return true; } }
        public static bool supportsAccelerometer { get { return true; } }
        public static bool supportsRenderTextures { get { return true; } }
        public static bool supportsImageEffects { get { return true; } }
        public static float batteryLevel { get { return 1f; } }
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
        public static bool SupportsTextureFormat(TextureFormat format) { return true; }
    }

    public enum OperatingSystemFamily { Other = 0, MacOSX = 1, Windows = 2, Linux = 3 }

    /// <summary>Device services: movies are not played (the call returns at once), vibration does nothing.</summary>
    public static class Handheld
    {
        internal static string s_LastMovie;
        public static bool use32BitDisplayBuffer { get; set; } = true;
        public static bool PlayFullScreenMovie(string path) { s_LastMovie = path; return true; }
        public static bool PlayFullScreenMovie(string path, Color bgColor) { s_LastMovie = path; return true; }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { s_LastMovie = path; return true; }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { s_LastMovie = path; return true; }
        public static void Vibrate() { }
        public static void SetActivityIndicatorStyle(int style) { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }
}
