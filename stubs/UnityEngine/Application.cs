// Plain stand-in for the Unity engine (headless): Application, recording OpenURL and Quit for the host.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Dutch = 9, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23, Polish = 27,
        Portuguese = 28, Russian = 30, Spanish = 34
    }

    public static class Application
    {
        static SystemLanguage language = SystemLanguage.English;

        /// <summary>Host side: every URL passed to OpenURL, in order.</summary>
        public static List<string> OpenedUrls { get; } = new List<string>();
        /// <summary>Host side: true once Quit() was called.</summary>
        public static bool QuitCalled { get; private set; }

        public static void OpenURL(string url) => OpenedUrls.Add(url);

        /// <summary>Records the call and sends OnApplicationQuit to the scripts of active objects.</summary>
        public static void Quit()
        {
            QuitCalled = true;
            Engine.SendQuit();
        }

        public static string dataPath => Directory.GetCurrentDirectory();
        public static SystemLanguage systemLanguage => language;

        /// <summary>Host side: the language the "system" reports.</summary>
        public static void SetSystemLanguage(SystemLanguage value) => language = value;

        internal static void Reset()
        {
            language = SystemLanguage.English;
            OpenedUrls.Clear();
            QuitCalled = false;
        }
    }
}
