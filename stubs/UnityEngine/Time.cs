// Stand-in for Unity's UnityEngine.Time: the clock that Engine.Frame advances.
namespace UnityEngine
{
    /// <summary>
    /// Game time. Each frame lasts 1/60 s unscaled; scaled time moves by that times timeScale.
    /// Inside FixedUpdate, time and deltaTime read the fixed clock, as in Unity.
    /// realtimeSinceStartup is the real clock.
    /// </summary>
    public static class Time
    {
        internal static double _time;
        internal static double _fixedTime;
        internal static double _unscaledTime;
        internal static float _deltaTime;
        internal static bool _inFixedStep;
        private static readonly System.Diagnostics.Stopwatch _clock = System.Diagnostics.Stopwatch.StartNew();

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        public static float time { get { return (float)(_inFixedStep ? _fixedTime : _time); } }
        public static float deltaTime { get { return _inFixedStep ? fixedDeltaTime : _deltaTime; } }
        public static float fixedTime { get { return (float)_fixedTime; } }
        public static float unscaledTime { get { return (float)_unscaledTime; } }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)_clock.Elapsed.TotalSeconds; } }

        internal static void Reset()
        {
            _time = 0;
            _fixedTime = 0;
            _unscaledTime = 0;
            _deltaTime = 0f;
            _inFixedStep = false;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
