// Stand-in for Unity's runtime services that the scripts call (Time, Input, KeyCode, Debug, Application, WaitForSeconds).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Space, R }

    // the host sets the held keys; a key is down in the first frame it is held
    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);

        static float Axis(KeyCode key, KeyCode arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
    }

    public static class Debug
    {
        static string last;

        // the same line again is shown once, as the console's Collapse does
        public static void Log(object message)
        {
            if (message.ToString() != last)
                System.Console.WriteLine(message);
            last = message.ToString();
        }

        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
