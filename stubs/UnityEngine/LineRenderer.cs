// Stand-in for Unity's UnityEngine.LineRenderer: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public sealed class LineRenderer : Renderer
    {
        public float endWidth { get; set; }
        public float widthMultiplier { get; set; }
        public int numCornerVertices { get; set; }
        public int numCapVertices { get; set; }
        public bool useWorldSpace { get; set; }
        public bool loop { get; set; }
        public UnityEngine.Color startColor { get; set; }
        public UnityEngine.Color endColor { get; set; }
        private Vector3[] m_Positions = new Vector3[0];

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { System.Array.Resize(ref m_Positions, value < 0 ? 0 : value); }
        }

        public void SetPosition(int index, UnityEngine.Vector3 position) { m_Positions[index] = position; }
        public UnityEngine.Vector2 textureScale { get; set; }
        public float shadowBias { get; set; }
        public bool generateLightingData { get; set; }
        public UnityEngine.LineTextureMode textureMode { get; set; }
        public UnityEngine.LineAlignment alignment { get; set; }
        public UnityEngine.SpriteMaskInteraction maskInteraction { get; set; }
        public UnityEngine.AnimationCurve widthCurve { get; set; }
        public UnityEngine.Gradient colorGradient { get; set; }
        public UnityEngine.Vector3 GetPosition(int index) { return m_Positions[index]; }
        /// <summary>
        /// Does nothing in this stub; Unity's Simplify removes points that lie within the given
        /// tolerance of the line.
        /// </summary>
        public void Simplify(float arg0) { }
        /// <summary>
        /// Leaves the mesh untouched in both overloads here; Unity fills it with the line's
        /// generated geometry.
        /// </summary>
        public void BakeMesh(UnityEngine.Mesh arg0, bool arg1) { }
        public void BakeMesh(UnityEngine.Mesh arg0, UnityEngine.Camera arg1, bool arg2) { }
        public void SetPositions(UnityEngine.Vector3[] positions) { System.Array.Copy(positions, m_Positions, System.Math.Min(positions.Length, m_Positions.Length)); }

        public void SetPositions(Unity.Collections.NativeArray<UnityEngine.Vector3> positions)
        {
            for (int i = 0; i < positions.Length && i < m_Positions.Length; i++) m_Positions[i] = positions[i];
        }

        public void SetPositions(Unity.Collections.NativeSlice<UnityEngine.Vector3> positions)
        {
            for (int i = 0; i < positions.Length && i < m_Positions.Length; i++) m_Positions[i] = positions[i];
        }
        public float startWidth { get; set; }
    }
}
