// Stand-in for the Unity engine (UnityEngine): Debug, Gizmos, Application, Screen. Not the engine; only what the game's scripts call.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);
        public static void Log(object message, Object context) => Console.Out.WriteLine(message);
        public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + message);
        public static void LogWarning(object message, Object context) => Console.Out.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => Console.Out.WriteLine("Error: " + message);
        public static void LogFormat(string format, params object[] args) => Console.Out.WriteLine(string.Format(format, args));
        public static void LogException(Exception exception) => Console.Out.WriteLine("Error: " + exception);
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class Application
    {
        /// <summary>
        /// This is fixed true, while Unity gives false in edit mode.
        /// </summary>
        public static bool isPlaying => true;
        /// <summary>
        /// The address is only printed. Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }
}
