using UnityEngine;

namespace Game.Logic
{
    /// <summary>
    /// Reads the width and height from the header of PNG or JPEG image bytes, so a texture of the
    /// right size can be made before the image is loaded into it. Unknown formats give (0, 0).
    /// </summary>
    public static class ImageHeader
    {
        public static Vector2 GetDimensions(byte[] bytes)
        {
            // PNG: 8-byte signature, then the IHDR chunk with big-endian width and height at 16 and 20.
            if (bytes.Length >= 24 && bytes[0] == 0x89 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
            {
                return new Vector2(ReadInt32BE(bytes, 16), ReadInt32BE(bytes, 20));
            }

            // JPEG: walk the segments up to a start-of-frame marker, which holds height then width.
            if (bytes.Length >= 4 && bytes[0] == 0xFF && bytes[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < bytes.Length && bytes[i] == 0xFF)
                {
                    byte marker = bytes[i + 1];
                    int length = (bytes[i + 2] << 8) | bytes[i + 3];
                    bool startOfFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                    if (startOfFrame)
                    {
                        int height = (bytes[i + 5] << 8) | bytes[i + 6];
                        int width = (bytes[i + 7] << 8) | bytes[i + 8];
                        return new Vector2(width, height);
                    }
                    i += 2 + length;
                }
            }

            return Vector2.zero;
        }

        static int ReadInt32BE(byte[] bytes, int offset)
        {
            return (bytes[offset] << 24) | (bytes[offset + 1] << 16) | (bytes[offset + 2] << 8) | bytes[offset + 3];
        }
    }
}
