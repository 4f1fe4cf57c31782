// Stand-in for Unity's UnityEngine.Texture2D: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class Texture2D : Texture
    {

        Color[] m_Pixels;

        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }

        /// <summary>
        /// mipChain and linear are ignored: no mip levels are made here, unlike Unity.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            format = textureFormat;
            Reinitialize(width, height);
        }

        public bool Reinitialize(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new Color[width * height];
            return true;
        }

        public void SetPixel(int x, int y, Color color)
        {
            m_Pixels[Index(x, y)] = color;
        }

        public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }

        public void SetPixels(Color[] colors)
        {
            System.Array.Copy(colors, m_Pixels, System.Math.Min(colors.Length, m_Pixels.Length));
        }

        public Color32[] GetPixels32()
        {
            var result = new Color32[m_Pixels.Length];
            for (int i = 0; i < result.Length; i++) result[i] = m_Pixels[i];
            return result;
        }

        public void SetPixels32(Color32[] colors)
        {
            for (int i = 0; i < colors.Length && i < m_Pixels.Length; i++) m_Pixels[i] = colors[i];
        }

        /// <summary>Reads from the active render target, which holds no pixels here: the area reads as clear.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (destX + x < width && destY + y < height) m_Pixels[Index(destX + x, destY + y)] = new Color(0, 0, 0, 0);
        }

        /// <summary>
        /// Nothing is uploaded: pixels are already live in m_Pixels, whereas Unity needs Apply to
        /// send them to the GPU.
        /// </summary>
        public void Apply() { }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }

        // Coordinates clamp to the edge.
        int Index(int x, int y)
        {
            // Always clamps, whatever wrapMode says; Unity clamps or repeats by the wrap mode.
            x = x < 0 ? 0 : (x >= width ? width - 1 : x);
            y = y < 0 ? 0 : (y >= height ? height - 1 : y);
            return y * width + x;
        }
    }
}
