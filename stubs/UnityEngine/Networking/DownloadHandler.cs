// Stand-in for Unity's UnityEngine.Networking.DownloadHandler and DownloadHandlerBuffer: the bytes a
// UnityWebRequest received, and the same read as UTF-8 text.
namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }

        public string text { get { return data == null ? null : System.Text.Encoding.UTF8.GetString(data); } }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
