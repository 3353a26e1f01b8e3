// Plain stand-in for the Unity engine (headless): Debug logging, silent unless UNITY_STUB_LOG is set.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly bool enabled = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_STUB_LOG"));

        static void Write(string level, object message)
        {
            if (enabled) Console.Error.WriteLine(level + (message ?? "Null"));
        }

        public static void Log(object message) => Write("", message);
    }
}
