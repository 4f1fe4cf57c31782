using System;
using System.IO;

namespace Game.Logic
{
    /// <summary>
    /// Where the game finds its files: the read-only assets shipped with it, the resources it
    /// downloaded or wrote, and the JSON tables among them. Each can be set by the host; by default
    /// they sit beside the program.
    /// </summary>
    public static class PathContext
    {
        public static string StreamingAssetPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static string LocalResPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "LocalRes");

        public static string JsonTablePath { get; set; } = Path.Combine(AppContext.BaseDirectory, "LocalRes", "json");
    }
}
