// Stand-in for Unity's UnityEngine.Debug: log messages go to the console (errors and exceptions to stderr).
using System;

namespace UnityEngine
{
    public class Debug
    {
        private static void Write(LogType type, string message)
        {
            if (type == LogType.Log) Console.Out.WriteLine(message);
            else Console.Error.WriteLine(type + ": " + message);
            Application.CallLogCallback(message, "", type);
        }

        private static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Write(LogType.Log, Text(message)); }
        /// <summary>
        /// The context is ignored here; in Unity it lets the Console select that object when the
        /// message is clicked.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, Text(message)); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, Text(message)); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, Text(message)); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, Text(message)); }
        public static void LogError(object message, Object context) { Write(LogType.Error, Text(message)); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception == null ? "Null" : exception.ToString()); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
    }
}
