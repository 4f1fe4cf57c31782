using UnityEngine;

namespace Game.Logic
{
    /// <summary>
    /// Where the game finds its files: the read-only assets shipped with it (the engine's streaming
    /// assets), the resources it downloaded or wrote (its persistent data), and the JSON tables
    /// shipped among the first. Each can be set by the host.
    /// </summary>
    public static class PathContext
    {
        public static string StreamingAssetPath { get; set; } = Application.streamingAssetsPath;

        public static string LocalResPath { get; set; } = Application.persistentDataPath;

        public static string JsonTablePath { get; set; } = Application.streamingAssetsPath + "/json";
    }
}
