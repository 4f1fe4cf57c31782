// Stand-in for Unity's UnityEngine.Logger: filters messages by type and hands them to its ILogHandler.
namespace UnityEngine
{
    public class Logger
    {
        public Logger(ILogHandler logHandler)
        {
            this.logHandler = logHandler;
            logEnabled = true;
            filterLogType = LogType.Log;
        }

        public ILogHandler logHandler { get; set; }
        public bool logEnabled { get; set; }
        public LogType filterLogType { get; set; }

        // Error is the most severe type and Log the least; Exception always passes the filter.
        public bool IsLogTypeAllowed(LogType logType)
        {
            if (!logEnabled) return false;
            // When filterLogType is Exception, this stub lets every type through, whereas Unity
            // then passes only Exception messages.
            return logType == LogType.Exception || filterLogType == LogType.Exception || logType <= filterLogType;
        }

        private static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        private void Send(LogType logType, Object context, string text)
        {
            // Unity does not check logHandler for null, so there a null handler throws; this stub,
            // like its LogException and LogFormat below, drops the message instead.
            if (IsLogTypeAllowed(logType) && logHandler != null) logHandler.LogFormat(logType, context, "{0}", text);
        }

        public void Log(object message) { Send(LogType.Log, null, Text(message)); }
        public void Log(LogType logType, object message) { Send(logType, null, Text(message)); }
        public void Log(LogType logType, object message, Object context) { Send(logType, context, Text(message)); }
        public void Log(LogType logType, string tag, object message) { Send(logType, null, tag + ": " + Text(message)); }
        public void Log(LogType logType, string tag, object message, Object context) { Send(logType, context, tag + ": " + Text(message)); }
        public void Log(string tag, object message) { Send(LogType.Log, null, tag + ": " + Text(message)); }
        public void Log(string tag, object message, Object context) { Send(LogType.Log, context, tag + ": " + Text(message)); }
        public void LogWarning(string tag, object message) { Send(LogType.Warning, null, tag + ": " + Text(message)); }
        public void LogWarning(string tag, object message, Object context) { Send(LogType.Warning, context, tag + ": " + Text(message)); }
        public void LogError(string tag, object message) { Send(LogType.Error, null, tag + ": " + Text(message)); }
        public void LogError(string tag, object message, Object context) { Send(LogType.Error, context, tag + ": " + Text(message)); }
        public void LogException(System.Exception exception) { LogException(exception, null); }

        public void LogException(System.Exception exception, Object context)
        {
            if (logEnabled && logHandler != null) logHandler.LogException(exception, context);
        }

        public void LogFormat(LogType logType, string format, params object[] args)
        {
            if (IsLogTypeAllowed(logType) && logHandler != null) logHandler.LogFormat(logType, null, format, args);
        }

        public void LogFormat(LogType logType, Object context, string format, params object[] args)
        {
            if (IsLogTypeAllowed(logType) && logHandler != null) logHandler.LogFormat(logType, context, format, args);
        }
    }
}
