// Plain stand-in for the Unity engine (headless): Host, the loop that plays Unity's part for the start and the tests.
using System;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Seconds of unscaled time one frame lasts (default 0.02).</summary>
        public static float Step = 0.02f;

        /// <summary>One frame: time advances; Start for behaviours added before this frame;
        /// FixedUpdate in fixedDeltaTime steps; Update; LateUpdate; OnGUI; then due destroys,
        /// Input's Down/Up flags cleared, queued scene loads performed.</summary>
        public static void Frame()
        {
            Time.BeginFrame(Step);
            Engine.RunStarts();
            float fixedStep = Time.fixedDeltaTime;
            while (fixedStep > 0f && Time.fixedAccumulator >= fixedStep - 1e-6)
            {
                Time.fixedAccumulator -= fixedStep;
                Time.inFixedUpdate = true;
                try { Engine.RunPass(Engine.Cb.FixedUpdate); }
                finally { Time.inFixedUpdate = false; }
            }
            Engine.RunPass(Engine.Cb.Update);
            Engine.RunPass(Engine.Cb.LateUpdate);
            Engine.RunPass(Engine.Cb.OnGUI);
            Engine.ProcessDestroys();
            Input.EndFrame();
            SceneManager.ProcessPending();
        }

        /// <summary>Runs frames until `seconds` of unscaled step time have passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Step - 1e-4);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Runs frames until the condition holds (checked before the first frame and after
        /// each); false if maxSeconds of step time pass first.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            if (condition()) return true;
            int frames = (int)Math.Ceiling(maxSeconds / Step - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                Frame();
                if (condition()) return true;
            }
            return false;
        }

        /// <summary>Marks a root GameObject as a prefab asset: outside the scene, it gets no
        /// callbacks (no Awake), Find*/FindObjectsOfType do not see it and scene loads keep it;
        /// Instantiate clones it into the scene (keeping its activeSelf). Returns it.</summary>
        public static GameObject MakePrefab(GameObject root)
        {
            root.RootGO.isAsset = true;
            return root;
        }

        /// <summary>Starts afresh: destroys every object (OnDestroy is called on awoken scripts, so
        /// static singletons clear themselves), resets Time, Input, the scene name, pending loads and
        /// sceneLoaded handlers, Screen, Application records, Random's seed, Step, and empties
        /// PlayerPrefs in memory (FilePath and its file untouched). If a script's OnDestroy threw,
        /// the reset still completes and the first exception is rethrown.</summary>
        public static void Reset()
        {
            Exception error = Engine.DestroyAll();
            Step = 0.02f;
            Time.Reset();
            Input.Reset();
            SceneManager.Reset();
            Screen.Reset();
            Application.Reset();
            PlayerPrefs.ClearMemory();
            Random.InitState(12345);
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }
    }
}
