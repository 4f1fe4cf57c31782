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

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }
}
