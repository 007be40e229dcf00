// Part of the Unity engine stand-in: Time, advancing by a fixed step per frame so runs repeat exactly.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly this step here, so deltaTime and unscaledDeltaTime never vary,
        /// unlike Unity, which measures each frame's real duration.
        /// </summary>
        internal static float s_Step = 1f / 30f;
        private static double s_Time;
        private static double s_UnscaledTime;
        private static double s_LevelLoadTime;
        private static int s_FrameCount;
        private static float s_TimeScale = 1f;

        public static float time { get { return (float)s_Time; } }
        public static float unscaledTime { get { return (float)s_UnscaledTime; } }
        public static float timeSinceLevelLoad { get { return (float)(s_Time - s_LevelLoadTime); } }
        public static float deltaTime { get { return s_Step * s_TimeScale; } }
        public static float unscaledDeltaTime { get { return s_Step; } }
        /// <summary>
        /// This stub returns plain deltaTime, while Unity smooths the value over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return s_Step * s_TimeScale; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;

        /// <summary>Advances with the frames, by the fixed step (not the wall clock).</summary>
        public static float realtimeSinceStartup { get { return (float)s_UnscaledTime; } }

        public static int frameCount { get { return s_FrameCount; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void BeginFrame()
        {
            s_FrameCount++;
        }

        internal static void EndFrame()
        {
            s_Time += (double)s_Step * s_TimeScale;
            s_UnscaledTime += s_Step;
        }

        internal static void MarkLevelLoad() { s_LevelLoadTime = s_Time; }

        internal static void Reset()
        {
            s_Time = 0.0;
            s_UnscaledTime = 0.0;
            s_LevelLoadTime = 0.0;
            s_FrameCount = 0;
            s_TimeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
