// Stand-in for NiceJson's JsonObject (the JSON library the mobile input plugin sends its messages
// in): a string-keyed map of values that writes itself out as JSON text.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace NiceJson
{
    public class JsonObject : IEnumerable<KeyValuePair<string, object>>
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string key]
        {
            get { object v; values.TryGetValue(key, out v); return v; }
            set { values[key] = value; }
        }

        public int Count { get { return values.Count; } }

        public bool ContainsKey(string key) { return values.ContainsKey(key); }

        public void Add(string key, object value) { values[key] = value; }

        public bool Remove(string key) { return values.Remove(key); }

        public string ToJsonString()
        {
            StringBuilder sb = new StringBuilder();
            Write(sb, this);
            return sb.ToString();
        }

        public override string ToString() { return ToJsonString(); }

        static void Write(StringBuilder sb, object v)
        {
            if (v == null) { sb.Append("null"); return; }
            if (v is string) { WriteString(sb, (string)v); return; }
            if (v is bool) { sb.Append((bool)v ? "true" : "false"); return; }
            JsonObject o = v as JsonObject;
            if (o != null)
            {
                sb.Append('{');
                bool first = true;
                foreach (KeyValuePair<string, object> kv in o.values)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    WriteString(sb, kv.Key);
                    sb.Append(':');
                    Write(sb, kv.Value);
                }
                sb.Append('}');
                return;
            }
            if (v is IEnumerable)
            {
                sb.Append('[');
                bool first = true;
                foreach (object item in (IEnumerable)v)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    Write(sb, item);
                }
                sb.Append(']');
                return;
            }
            if (v is System.IFormattable) { sb.Append(((System.IFormattable)v).ToString(null, CultureInfo.InvariantCulture)); return; }
            WriteString(sb, v.ToString());
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { return values.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return values.GetEnumerator(); }
    }
}
