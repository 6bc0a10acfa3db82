// Stand-in for the Unity engine: time, keyboard, saved values, console, coroutine waits and the
// inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only these keys exist here, so Enum.Parse of any other Unity key name fails.
    /// </summary>
    public enum KeyCode
    {
        Return,
        Escape,
        Space,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        A,
        D,
        P,
        R,
        S,
        W
    }

    public static class Time
    {
        public static float fixedDeltaTime => 0.02f;

        public static float deltaTime { get; internal set; }

        public static float time => (float)Engine.time;

        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);

        public static float GetAxisRaw(string axisName)
        {
            // Axes are hard-coded: any name other than "Horizontal" reads the vertical keys, where
            // Unity throws for an axis it does not define.
            bool horizontal = axisName == "Horizontal";
            float positive = Engine.held.Contains(horizontal ? KeyCode.RightArrow : KeyCode.UpArrow) || Engine.held.Contains(horizontal ? KeyCode.D : KeyCode.W) ? 1f : 0f;
            float negative = Engine.held.Contains(horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow) || Engine.held.Contains(horizontal ? KeyCode.A : KeyCode.S) ? 1f : 0f;
            return positive - negative;
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static bool quitRequested { get; internal set; }

        public static void Quit() => quitRequested = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
