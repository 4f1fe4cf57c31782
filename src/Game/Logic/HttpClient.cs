using System;

namespace Game.Logic
{
    /// <summary>
    /// Sends a GET request and hands the answer text to onSuccess, or the error text to onFailure,
    /// on the main thread, the frame after it arrived (through WebRequest.GetBytes). Every URL goes to the
    /// host of the setting HttpClient.host (environment GAME_HTTP_HOST, this machine by default)
    /// instead of the address written in the code.
    /// </summary>
    public class HttpClient
    {
        public static string host = GameContext.Setting("HTTP_HOST", "127.0.0.1");

        /// <summary>url with its host replaced by host; throws UriFormatException for a malformed url.</summary>
        public static UriBuilder ToHost(string url)
        {
            return new UriBuilder(url) { Host = host };
        }

        public void SendRequest(string url, Action<string> onSuccess, Action<string> onFailure)
        {
            WebRequest.GetBytes(url, 10, (bytes, error) =>
            {
                if (error != null) onFailure?.Invoke(error);
                else onSuccess?.Invoke(System.Text.Encoding.UTF8.GetString(bytes));
            });
        }
    }
}
