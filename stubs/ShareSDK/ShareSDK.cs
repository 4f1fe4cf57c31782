// Stand-in for the ShareSDK social share SDK: it keeps the settings it is given and shares nothing, since no
// social app is on this machine; each share reports failure.
using System.Collections.Generic;

namespace ShareSDK
{
    public static class ShareSDK
    {
        public static readonly Dictionary<string, string> Config = new Dictionary<string, string>();

        public static void Init(Dictionary<string, string> config)
        {
            Config.Clear();
            foreach (var kv in config) Config[kv.Key] = kv.Value;
        }

        /// <summary>Shares content to the given platform; false when it could not be shared.</summary>
        public static bool Share(int platform, Dictionary<string, string> content)
        {
            return false;
        }
    }
}
