// Stand-in for Unity's UnityEngine.Application: the running player. The platform is the host OS's player,
// the data path is the working directory, and OpenURL only logs.
using System;
using System.IO;

namespace UnityEngine
{
    public class Application
    {
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        public delegate void LowMemoryCallback();

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised for every message Debug logs (the host may watch it for exceptions).</summary>
        public static event LogCallback logMessageReceived;

        internal static void CallLogCallback(string condition, string stackTrace, LogType type)
        {
            var handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        /// <summary>-1 means the platform default; the host may use it to pace frames.</summary>
        public static int targetFrameRate { get; set; } = -1;

        public static string dataPath { get { return Environment.CurrentDirectory.Replace('\\', '/'); } }

        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

        /// <summary>A writable folder kept between runs: PersistentData under the data path.</summary>
        public static string persistentDataPath { get { return dataPath + "/PersistentData"; } }

        /// <summary>Set by Quit; the host stops running frames once it is true.</summary>
        public static bool isQuitRequested { get; private set; }

        public static void Quit() { isQuitRequested = true; }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }
}
