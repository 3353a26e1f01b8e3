// Plain stand-in for the Unity engine (headless): Time, advanced by Host.Frame.
using System;

namespace UnityEngine
{
    public static class Time
    {
        static double time_, realtime_, sinceLevel_;
        static float timeScale_ = 1f, fixedDeltaTime_ = 0.02f;
        internal static double fixedAccumulator;
        internal static bool inFixedUpdate;

        /// <summary>Host.Step × timeScale (fixedDeltaTime inside FixedUpdate, as in Unity).</summary>
        public static float deltaTime => inFixedUpdate ? fixedDeltaTime_ : Host.Step * timeScale_;
        public static float time => (float)time_;
        internal static double timeD => time_;
        public static float realtimeSinceStartup => (float)realtime_;
        public static float timeSinceLevelLoad => (float)sinceLevel_;
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get => fixedDeltaTime_; set => fixedDeltaTime_ = value; }
        public static float timeScale { get => timeScale_; set => timeScale_ = Math.Max(0f, value); }

        /// <summary>
        /// The step is added in full with no cap, unlike Unity, which limits how far one frame
        /// advances time to Time.maximumDeltaTime.
        /// </summary>
        internal static void BeginFrame(float step)
        {
            frameCount++;
            double d = (double)step * timeScale_;
            time_ += d;
            sinceLevel_ += d;
            fixedAccumulator += d;
            realtime_ += step;
        }

        internal static void LevelLoaded() => sinceLevel_ = 0;

        internal static void Reset()
        {
            time_ = realtime_ = sinceLevel_ = fixedAccumulator = 0;
            timeScale_ = 1f;
            fixedDeltaTime_ = 0.02f;
            frameCount = 0;
            inFixedUpdate = false;
        }
    }
}
