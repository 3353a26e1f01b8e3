// Plain stand-in for the Unity engine (headless): Screen size, full screen flag and the host's resolution list.
using System.Linq;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public Resolution(int width, int height, int refreshRate = 60) { this.width = width; this.height = height; this.refreshRate = refreshRate; }
        public override string ToString() => $"{width} x {height} @ {refreshRate}Hz";
    }

    public static class Screen
    {
        static readonly Resolution[] defaults =
        {
            new Resolution(800, 600), new Resolution(1024, 768), new Resolution(1280, 720),
            new Resolution(1280, 1024), new Resolution(1366, 768), new Resolution(1920, 1080),
        };
        static Resolution[] list = defaults;

        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; set; }
        public static Resolution[] resolutions => list.ToArray();

        /// <summary>
        /// Width, height and the flag change at once here, whereas Unity applies a new resolution
        /// only at the end of the frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        /// <summary>Host side: the list Screen.resolutions returns (default: 800x600 … 1920x1080).</summary>
        public static void SetHostResolutions(params Resolution[] resolutions) => list = resolutions.ToArray();

        /// <summary>Defaults: 1024x768, windowed, the default list.</summary>
        internal static void Reset()
        {
            list = defaults;
            width = 1024;
            height = 768;
            fullScreen = false;
        }
    }
}
