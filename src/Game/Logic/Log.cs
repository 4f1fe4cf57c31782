namespace Game.Logic
{
    /// <summary>
    /// Levelled log for the scripts: a message is written when its level is at least the level set with
    /// SetLev (CLOSE writes nothing). printWay true writes through the engine's Debug log, false to the console.
    /// </summary>
    public class Log
    {
        public static int DEBUG = 0;
        public static int INFO = 1;
        public static int WARN = 2;
        public static int ERROR = 3;
        public static int CLOSE = 4;

        public static bool printWay = true;

        private static int lev = DEBUG;

        public static void SetLev(int level)
        {
            lev = level;
        }

        public static void Debug(string msg)
        {
            Write(DEBUG, msg);
        }

        public static void Info(string msg)
        {
            Write(INFO, msg);
        }

        public static void Warn(string msg)
        {
            Write(WARN, msg);
        }

        public static void Error(string msg)
        {
            Write(ERROR, msg);
        }

        private static void Write(int level, string msg)
        {
            if (level < lev || lev >= CLOSE) return;
            if (!printWay)
            {
                System.Console.WriteLine(msg);
            }
            else if (level >= ERROR)
            {
                UnityEngine.Debug.LogError(msg);
            }
            else if (level >= WARN)
            {
                UnityEngine.Debug.LogWarning(msg);
            }
            else
            {
                UnityEngine.Debug.Log(msg);
            }
        }
    }
}
