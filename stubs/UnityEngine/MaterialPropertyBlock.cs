// Stand-in for Unity's UnityEngine.MaterialPropertyBlock: per-renderer shader values, kept by name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class MaterialPropertyBlock
    {
        readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public bool isEmpty { get { return m_Values.Count == 0; } }

        public void Clear() { m_Values.Clear(); }

        public void SetFloat(string name, float value) { m_Values[name] = value; }
        /// <summary>
        /// Values set by ID are kept under the ID's decimal digits, so the name-based getters do
        /// not find them; in Unity a name and its Shader.PropertyToID ID are the same property.
        /// </summary>
        public void SetFloat(int nameID, float value) { m_Values[nameID.ToString()] = value; }
        public void SetInt(string name, int value) { m_Values[name] = (float)value; }
        public void SetColor(string name, Color value) { m_Values[name] = value; }
        public void SetColor(int nameID, Color value) { m_Values[nameID.ToString()] = value; }
        public void SetVector(string name, Vector4 value) { m_Values[name] = value; }
        public void SetVector(int nameID, Vector4 value) { m_Values[nameID.ToString()] = value; }
        public void SetTexture(string name, Texture value) { m_Values[name] = value; }
        public void SetTexture(int nameID, Texture value) { m_Values[nameID.ToString()] = value; }
        public void SetVectorArray(string name, Vector4[] values) { m_Values[name] = values; }
        public void SetVectorArray(string name, List<Vector4> values) { m_Values[name] = values.ToArray(); }

        public float GetFloat(string name) { object v; return m_Values.TryGetValue(name, out v) && v is float f ? f : 0f; }
        public Color GetColor(string name) { object v; return m_Values.TryGetValue(name, out v) && v is Color c ? c : default(Color); }
        public Vector4 GetVector(string name) { object v; return m_Values.TryGetValue(name, out v) && v is Vector4 c ? c : default(Vector4); }
        public Texture GetTexture(string name) { object v; return m_Values.TryGetValue(name, out v) ? v as Texture : null; }

        internal void CopyTo(MaterialPropertyBlock other)
        {
            other.m_Values.Clear();
            foreach (var pair in m_Values) other.m_Values[pair.Key] = pair.Value;
        }
    }
}
