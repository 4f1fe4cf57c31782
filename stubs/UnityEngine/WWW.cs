// Stand-in for Unity's UnityEngine.WWW: only the URL escaping helpers (no downloads).
namespace UnityEngine
{
    public class WWW
    {
        public static string EscapeURL(string s)
        {
            return s == null ? null : System.Uri.EscapeDataString(s);
        }

        public static string UnEscapeURL(string s)
        {
            return s == null ? null : System.Uri.UnescapeDataString(s);
        }
    }
}
