using System;

namespace Game.Logic
{
    /// <summary>
    /// Downloads the address of a WebRequestInfo through .NET's HttpClient and hands the body text, with
    /// the VersionAsset it belongs to, to the info's onComplete (or the reason to onError) on the main
    /// thread, the frame after it arrived. The host of every address is the setting HttpClient.host
    /// (this machine unless set), never the address written in the code.
    /// </summary>
    public class WebRequest
    {
        private static readonly System.Net.Http.HttpClient http = new System.Net.Http.HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        private const int DefaultTimeout = 10;

        private readonly WebRequestInfo info;
        private readonly VersionAsset asset;

        public WebRequest(WebRequestInfo info, VersionAsset asset)
        {
            this.info = info;
            this.asset = asset;
        }

        public void Download()
        {
            GetBytes(info.url, info.timeout, (bytes, error) =>
            {
                if (error != null)
                {
                    info.onError?.Invoke(info, error);
                }
                else
                {
                    info.onComplete?.Invoke(asset, System.Text.Encoding.UTF8.GetString(bytes));
                }
            });
        }

        /// <summary>Gets url; callback receives the bytes, or null and the reason, on the main thread.</summary>
        public static void GetBytes(string url, int timeout, Action<byte[], string> callback)
        {
            GameContext ctx = GameContext.GetInstance();
            Uri target;
            try
            {
                target = HttpClient.ToHost(url).Uri;
            }
            catch (UriFormatException e)
            {
                ctx.InvokeNextFrame(() => callback(null, e.Message));
                return;
            }
            var cancel = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : DefaultTimeout));
            http.GetAsync(target, cancel.Token).ContinueWith(task =>
            {
                byte[] bytes = null;
                string error = null;
                if (task.IsCanceled) error = "timeout";
                else if (task.IsFaulted) error = task.Exception.GetBaseException().Message;
                else if (!task.Result.IsSuccessStatusCode) error = ((int)task.Result.StatusCode).ToString();
                else bytes = task.Result.Content.ReadAsByteArrayAsync().Result;
                cancel.Dispose();
                ctx.InvokeNextFrame(() => callback(bytes, error));
            });
        }
    }
}
