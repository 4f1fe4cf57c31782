// Stand-in for Unity's UnityEngine.ImageConversion: PNG/JPEG bytes into a texture. No image is decoded
// here: the texture takes the size its header gives and keeps its pixels.
namespace UnityEngine
{
    public static class ImageConversion
    {
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable)
        {
            return LoadImage(tex, data);
        }

        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            int width, height;
            if (data == null || !ReadSize(data, out width, out height)) return false;
            tex.Reinitialize(width, height);
            return true;
        }

        // PNG keeps its size in the IHDR chunk, big-endian at bytes 16 and 20.
        static bool ReadSize(byte[] data, out int width, out int height)
        {
            width = height = 0;
            if (data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }
}
