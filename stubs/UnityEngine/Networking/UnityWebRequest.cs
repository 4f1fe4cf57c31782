// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest: a GET of the given URL, sent off the main
// thread. An http(s) address is fetched through .NET's HttpClient, a file:// address or a plain path is read
// from disk. isDone turns true once the answer (or the error) is in; the bytes are in downloadHandler.
using System;
using System.IO;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private static readonly System.Net.Http.HttpClient s_Http = new System.Net.Http.HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        private volatile bool m_Done;
        private System.Threading.CancellationTokenSource m_Cancel;

        public string url { get; set; }
        /// <summary>
        /// This value is held but never read: SendWebRequest always does a GET, unlike Unity, which
        /// sends the request with the method set here.
        /// </summary>
        public string method { get; set; } = "GET";
        /// <summary>Seconds before the request is given up; 0 waits without limit.</summary>
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return m_Done; } }

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerBuffer() };
        }

        /// <summary>
        /// This returns nothing, unlike Unity, which returns a UnityWebRequestAsyncOperation, so
        /// callers here poll isDone instead.
        /// </summary>
        public void SendWebRequest()
        {
            m_Cancel = timeout > 0 ? new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new System.Threading.CancellationTokenSource();
            var token = m_Cancel.Token;
            Task.Run(async () =>
            {
                try
                {
                    Uri uri;
                    if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                    {
                        using (var answer = await s_Http.GetAsync(uri, token))
                        {
                            responseCode = (long)answer.StatusCode;
                            byte[] body = await answer.Content.ReadAsByteArrayAsync(token);
                            if (downloadHandler != null) downloadHandler.data = body;
                            if (!answer.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode + " " + answer.ReasonPhrase;
                        }
                    }
                    else
                    {
                        string file = uri != null && uri.IsFile ? uri.LocalPath : url;
                        byte[] body = await File.ReadAllBytesAsync(file, token);
                        if (downloadHandler != null) downloadHandler.data = body;
                        responseCode = 200;
                    }
                }
                catch (OperationCanceledException)
                {
                    error = token.IsCancellationRequested && timeout > 0 ? "Request timeout" : "Request aborted";
                }
                catch (Exception e)
                {
                    error = e.GetBaseException().Message;
                }
                m_Done = true;
            });
        }

        public void Abort()
        {
            if (m_Cancel != null && !m_Done) m_Cancel.Cancel();
        }

        public void Dispose()
        {
            Abort();
        }
    }
}
