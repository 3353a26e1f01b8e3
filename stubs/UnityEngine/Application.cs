// Plain stand-in for the Unity engine (headless): Application, recording OpenURL and Quit for the host.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23,
        Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30,
        SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37,
        Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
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
        public static string persistentDataPath => Path.Combine(Path.GetTempPath(), "unity-stand-in");
        public static SystemLanguage systemLanguage => language;
        public static bool isEditor => false;
        public static bool isPlaying => true;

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
