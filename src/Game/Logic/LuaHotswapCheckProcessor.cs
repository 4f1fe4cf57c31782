using System;
using UnityEngine;

namespace Game.Logic
{
    /// <summary>
    /// Asks the remote hotswap version file whether a newer Lua hotswap than GameContext.HotswapVersion is
    /// out, and hands the callback 1 (newer one), 0 (none) or -1 (could not ask). DoCheck asks at most
    /// once per interval (seconds); DoCheckFirst asks at once.
    /// </summary>
    public class LuaHotswapCheckProcessor
    {
        private const string VersionFile = "hotswap_version.txt";
        private const int DefaultInterval = 300;
        private const int Timeout = 10;

        private readonly int interval;
        private readonly Action<int> callback;
        private float lastCheckTime = -1f;

        public LuaHotswapCheckProcessor() : this(DefaultInterval, null)
        {
        }

        public LuaHotswapCheckProcessor(Action<int> callback) : this(DefaultInterval, callback)
        {
        }

        public LuaHotswapCheckProcessor(int interval, Action<int> callback)
        {
            this.interval = interval;
            this.callback = callback;
        }

        public void DoCheckFirst()
        {
            lastCheckTime = Time.realtimeSinceStartup;
            GameContext ctx = GameContext.GetInstance();
            ctx.GetRemoteTxt(ctx.GetRemoteUrl(VersionFile), text =>
            {
                int result = text == null ? -1 : (text.Trim() != ctx.HotswapVersion ? 1 : 0);
                callback?.Invoke(result);
            }, Timeout);
        }

        public void DoCheck()
        {
            if (lastCheckTime >= 0 && Time.realtimeSinceStartup - lastCheckTime < interval) return;
            DoCheckFirst();
        }
    }
}
