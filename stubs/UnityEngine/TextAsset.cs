// Stand-in for Unity's UnityEngine.TextAsset: text or bytes loaded as an asset.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private byte[] m_Bytes;

        public TextAsset() : this(string.Empty) { }

        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? string.Empty); }

        internal TextAsset(byte[] bytes) { m_Bytes = bytes ?? new byte[0]; }

        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }

        public byte[] bytes { get { return m_Bytes; } }

        public override string ToString() { return text; }
    }
}
