// Stand-in for Unity's UnityEngine.ILogHandler: where a Logger sends its messages.
namespace UnityEngine
{
    public interface ILogHandler
    {
        void LogFormat(LogType logType, Object context, string format, params object[] args);

        void LogException(System.Exception exception, Object context);
    }
}
