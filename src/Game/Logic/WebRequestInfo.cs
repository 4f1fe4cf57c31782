using System;

namespace Game.Logic
{
    /// <summary>What a WebRequest asks for and whom it answers: onComplete gets the body text, onError the reason.</summary>
    public class WebRequestInfo
    {
        public string url;

        /// <summary>Seconds before the request gives up; 0 for the default.</summary>
        public int timeout;

        public Action<VersionAsset, string> onComplete;

        public Action<WebRequestInfo, string> onError;
    }
}
