// Stand-in for Unity's UnityEngine.Rendering.VertexAttributeDescriptor: one attribute of a vertex layout: its format, size and stream.
namespace UnityEngine.Rendering
{
    public struct VertexAttributeDescriptor
    {
        public VertexAttribute attribute { get; set; }
        public VertexAttributeFormat format { get; set; }
        public int dimension { get; set; }
        public int stream { get; set; }

        public VertexAttributeDescriptor(VertexAttribute attribute = VertexAttribute.Position, VertexAttributeFormat format = VertexAttributeFormat.Float32, int dimension = 3, int stream = 0)
        {
            this.attribute = attribute;
            this.format = format;
            this.dimension = dimension;
            this.stream = stream;
        }

        /// <summary>Bytes this attribute takes in its stream.</summary>
        internal int Size
        {
            get
            {
                int component = format == VertexAttributeFormat.Float32 || format == VertexAttributeFormat.UInt32 ? 4 : format == VertexAttributeFormat.Float16 ? 2 : 1;
                return component * dimension;
            }
        }
    }
}
