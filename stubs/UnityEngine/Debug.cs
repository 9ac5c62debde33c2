// Stand-in for Unity's Debug: logs to the console and counts errors and exceptions.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        // How many errors (LogError, LogException, failed asserts) and how many exceptions were logged.
        public static int ErrorCount { get; set; }
        public static int ExceptionCount { get; set; }

        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { ErrorCount++; Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { ErrorCount++; ExceptionCount++; Console.WriteLine("Exception: " + exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
