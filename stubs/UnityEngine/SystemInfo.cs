// Stand-in for Unity's UnityEngine.SystemInfo: the host machine's figures.
using System;

namespace UnityEngine
{
    public sealed class SystemInfo
    {
        /// <summary>Physical memory in megabytes.</summary>
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        public static string operatingSystem { get { return Environment.OSVersion.VersionString; } }

        public static string deviceModel { get { return Environment.MachineName; } }

        /// <summary>The host's name and user, the same on every run of this machine.</summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName + "-" + Environment.UserName; } }
    }
}
