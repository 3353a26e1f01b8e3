// Plain stand-in for the Unity engine (headless): SceneManager; loads take effect at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string sceneName;
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
        public override string ToString() => name;
    }

    public static class SceneManager
    {
        static string activeName = "";
        static readonly List<AsyncOperation> pending = new List<AsyncOperation>();

        /// <summary>Raised after a load has destroyed the old scene, so the host can fill the new one.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Host side: every scene loaded through LoadScene/LoadSceneAsync, in order.</summary>
        public static List<string> LoadedScenes { get; } = new List<string>();

        public static Scene GetActiveScene() => new Scene(activeName);

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { sceneName = sceneName };
            pending.Add(op);
            return op;
        }

        /// <summary>Host side: names the scene a test builds by hand (nothing is destroyed).</summary>
        public static void SetActiveSceneName(string name) => activeName = name ?? "";

        // End of frame: perform queued loads in order; one held by allowSceneActivation = false waits.
        internal static void ProcessPending()
        {
            while (pending.Count > 0 && pending[0].allowSceneActivation)
            {
                var op = pending[0];
                pending.RemoveAt(0);
                Engine.DestroyScene();
                activeName = op.sceneName;
                LoadedScenes.Add(op.sceneName);
                Time.LevelLoaded();
                sceneLoaded?.Invoke(new Scene(op.sceneName), LoadSceneMode.Single);
            }
        }

        /// <summary>Host.Reset: active scene "", no pending loads, empty history, no sceneLoaded handlers.</summary>
        internal static void Reset()
        {
            activeName = "";
            pending.Clear();
            LoadedScenes.Clear();
            sceneLoaded = null;
        }
    }
}
