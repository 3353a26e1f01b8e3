// Plain stand-in for the Unity engine (headless): Input, whose state the host sets before each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27, Space = 32,
        Alpha1 = 49, Alpha2,
        A = 97, B, D = 100, F = 102, G, N = 110, S = 115,
        Mouse0 = 323,
    }

    public enum TouchPhase { Began = 0, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Touch[] touchList = new Touch[0];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);
        /// <summary>Any key or mouse button held.</summary>
        public static bool anyKey => held.Count > 0;
        /// <summary>Any key or mouse button went down this frame.</summary>
        public static bool anyKeyDown => down.Count > 0;
        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches => (Touch[])touchList.Clone();

        // ---- host side: set before a frame; Down/Up hold for that frame only ----

        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown && held.Add(key)) down.Add(key);
            else if (!isDown && held.Remove(key)) up.Add(key);
        }
        public static void SetMouseButton(int button, bool isDown) => SetKey(KeyCode.Mouse0 + button, isDown);
        public static void SetMousePosition(Vector3 position) => mousePosition = position;
        /// <summary>The current touches. After each frame Began touches become Stationary
        /// and Ended/Canceled ones are removed, as on a device.</summary>
        public static void SetTouches(params Touch[] touches) => touchList = touches?.ToArray() ?? new Touch[0];

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            touchList = touchList.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToArray();
        }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            touchList = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }
}
