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
    }
}
