using System;
using LuaInterface;

namespace Game.Logic
{
    /// <summary>
    /// The game's one shared context: the Lua state every C# part calls back into, and the
    /// channel and version settings of this install. The start's behaviour creates the LuaState
    /// and keeps it here.
    /// </summary>
    public class GameContext
    {
        private static GameContext instance;

        public static GameContext GetInstance()
        {
            if (instance == null)
            {
                instance = new GameContext();
            }
            return instance;
        }

        private GameContext()
        {
        }

        public LuaState LuaState { get; set; }

        /// <summary>True only when running inside the engine's editor.</summary>
        public bool Editor { get; set; }

        public string ChannelId { get; set; } = "";

        public string SubChannelId { get; set; } = "";

        public long ResVersion { get; set; }

        /// <summary>Which mini game is being played; 0 for none.</summary>
        public int MiniGameType { get; set; }

        /// <summary>Base address of remote resources, ending with '/'; empty when none is set.</summary>
        public string RemoteUrl { get; set; } = "";

        /// <summary>
        /// The remote address of a resource named with '$' between its folders, for example
        /// "sound$bgm$3.mp3" gives RemoteUrl + "sound/bgm/3.mp3".
        /// </summary>
        public string GetRemoteUrl(string path)
        {
            return RemoteUrl + path.Replace('$', '/');
        }

        public void GCCollect()
        {
            GC.Collect();
        }

        public void GCWaitForPendingFinalizers()
        {
            GC.WaitForPendingFinalizers();
        }
    }
}
