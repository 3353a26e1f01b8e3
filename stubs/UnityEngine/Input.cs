// Plain stand-in for the Unity engine (headless): Input, whose state the host sets before each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter = 271,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Touch[] touchList = new Touch[0];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);
        /// <summary>Any key or mouse button held.</summary>
        public static bool anyKey => held.Count > 0;
        /// <summary>Any key or mouse button went down this frame.</summary>
        public static bool anyKeyDown => down.Count > 0;
        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches => (Touch[])touchList.Clone();
        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];
        public static float GetAxis(string axisName) => 0f;
        public static float GetAxisRaw(string axisName) => 0f;

        // ---- host side: set before a frame; Down/Up hold for that frame only ----

        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown && held.Add(key)) down.Add(key);
            else if (!isDown && held.Remove(key)) up.Add(key);
        }
        public static void SetMouseButton(int button, bool isDown) => SetKey(KeyCode.Mouse0 + button, isDown);
        public static void SetMousePosition(Vector3 position) => mousePosition = position;
        /// <summary>The current touches. After each frame Began/Moved touches become Stationary
        /// (deltaPosition zero) and Ended/Canceled ones are removed, as on a device.</summary>
        public static void SetTouches(params Touch[] touches) => touchList = touches?.ToArray() ?? new Touch[0];

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            touchList = touchList.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; return t; }).ToArray();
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
