// Stand-in for UnityEngine's Time (Unity is not available here): simulated frame time advanced by
// Engine.Step; scaled time stops while timeScale is 0.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledNow, fixedNow;
        internal static float dt, udt;
        internal static bool inFixed;

        /// <summary>Scaled seconds since the start (the fixed step's time inside FixedUpdate).</summary>
        public static float time { get { return (float)(inFixed ? fixedNow : now); } }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : dt; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float unscaledDeltaTime { get { return udt; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            now = unscaledNow = fixedNow = 0;
            dt = udt = 0f;
            inFixed = false;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
