// Stand-in for Unity's UnityEngine.Material: holds the values the Lua wraps set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {

        // Shader values by property name; main texture, offset and scale are those of "_MainTex".
        readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        readonly HashSet<string> m_Keywords = new HashSet<string>();

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public string[] shaderKeywords { get { return new List<string>(m_Keywords).ToArray(); } }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            foreach (var pair in source.m_Values) m_Values[pair.Key] = pair.Value;
            foreach (var keyword in source.m_Keywords) m_Keywords.Add(keyword);
        }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetFloat(string name, float value) { m_Values[name] = value; }
        public void SetInt(string name, int value) { m_Values[name] = (float)value; }
        public void SetColor(string name, Color value) { m_Values[name] = value; }
        public void SetVector(string name, Vector4 value) { m_Values[name] = value; }
        public void SetTexture(string name, Texture value) { m_Values[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { m_Values[name + "_ST.offset"] = value; }
        public void SetTextureScale(string name, Vector2 value) { m_Values[name + "_ST.scale"] = value; }
        public void SetVectorArray(string name, Vector4[] values) { m_Values[name] = (Vector4[])values.Clone(); }
        public void SetVectorArray(string name, List<Vector4> values) { m_Values[name] = values.ToArray(); }

        /// <summary>
        /// An unset name gives 0 here, whatever the shader; Unity gives the default that the shader
        /// declares for that property, and the Color and Vector getters below differ from Unity in
        /// the same way.
        /// </summary>
        public float GetFloat(string name) { object v; return m_Values.TryGetValue(name, out v) && v is float f ? f : 0f; }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public Color GetColor(string name) { object v; return m_Values.TryGetValue(name, out v) && v is Color c ? c : default(Color); }
        public Vector4 GetVector(string name) { object v; return m_Values.TryGetValue(name, out v) && v is Vector4 c ? c : default(Vector4); }
        public Texture GetTexture(string name) { object v; return m_Values.TryGetValue(name, out v) ? v as Texture : null; }
        public Vector4[] GetVectorArray(string name) { object v; return m_Values.TryGetValue(name, out v) ? v as Vector4[] : null; }
        public Vector2 GetTextureOffset(string name) { object v; return m_Values.TryGetValue(name + "_ST.offset", out v) ? (Vector2)v : Vector2.zero; }
        public Vector2 GetTextureScale(string name) { object v; return m_Values.TryGetValue(name + "_ST.scale", out v) ? (Vector2)v : Vector2.one; }

        public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }

        /// <summary>Readies the material for GL drawing; there is no GPU here, so it always succeeds.</summary>
        public bool SetPass(int pass) { return true; }
    }
}
