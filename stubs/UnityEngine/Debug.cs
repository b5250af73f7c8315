// Stand-in for Unity's UnityEngine.Debug: log messages go to the Logged hook, printed to the console by default.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Logging. The host or a test may replace Logged to print or collect messages.
    /// </summary>
    public static class Debug
    {
        public static Action<LogType, string> Logged = Print;

        public static void Log(object message)
        {
            Logged(LogType.Log, Convert.ToString(message));
        }

        public static void LogWarning(object message)
        {
            Logged(LogType.Warning, Convert.ToString(message));
        }

        public static void LogError(object message)
        {
            Logged(LogType.Error, Convert.ToString(message));
        }

        public static void LogException(Exception exception)
        {
            Logged(LogType.Exception, exception.ToString());
        }

        private static void Print(LogType type, string message)
        {
            Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
        }
    }
}
