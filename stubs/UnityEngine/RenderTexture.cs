// Stand-in for Unity's UnityEngine.RenderTexture: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {

        /// <summary>The render target drawing goes to; null is the screen.</summary>
        public static RenderTexture active { get; set; }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool useMipMap { get; set; }
        public bool autoGenerateMips { get; set; } = true;
        public int antiAliasing { get; set; } = 1;

        bool m_Created;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public bool Create()
        {
            m_Created = true;
            return true;
        }

        public void Release()
        {
            m_Created = false;
        }

        public void MarkRestoreExpected() { }

        /// <summary>
        /// Each call here makes a new texture; Unity's GetTemporary can hand back a pooled one.
        /// Create and Release here only flip a flag and allocate or free no GPU memory, unlike
        /// Unity.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            var rt = new RenderTexture(width, height, depthBuffer, format);
            rt.Create();
            return rt;
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp != null) temp.Release();
        }
    }
}
