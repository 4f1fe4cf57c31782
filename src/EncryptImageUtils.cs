/*
 * Restores images stored as XOR-scrambled bytes in a TextAsset and turns them into a texture or a
 * sprite. Both loaders follow the same steps: XOR the bytes in place with the class key, read the
 * width and height from the restored header, then create a linear ARGB32 texture with no mipmaps
 * and fill it with ImageConversion.LoadImage.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using Game.Logic;
using LuaInterface;

[CustomLuaClass]
public class EncryptImageUtils
{
    private const string IMAGE_SECRET_KEY = "<image-secret-key>";
    /// <summary>
    /// XOR undoes itself, so this call both scrambles and restores. Byte i uses key byte i mod key
    /// length; with a 3-byte key, data[4] pairs with key[1]. The array is changed in place.
    /// </summary>
    public static void SimpleDecrypt(byte[] data, string secretKey)
    {
        byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(secretKey);

        for (int i = 0; i < data.Length; i++)
        {
            data[i] = (byte)(data[i] ^ keyBytes[i % keyBytes.Length]);
        }
    }

    public static Sprite LoadEncryptImage(TextAsset data)
    {
        byte[] loadedBytes = data.bytes;
        SimpleDecrypt(loadedBytes, IMAGE_SECRET_KEY);
        // The header can only be read after decryption, so this call must come after
        // SimpleDecrypt.
        Vector2 vec2 = ImageHeader.GetDimensions(loadedBytes);
        Texture2D texture = new Texture2D((int)vec2.x, (int)vec2.y, TextureFormat.ARGB32, false, true);
        texture.filterMode = FilterMode.Bilinear;
        texture.wrapMode = TextureWrapMode.Clamp;

        ImageConversion.LoadImage(texture, loadedBytes);
        texture.Apply();
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f,0.5f), 1f);
    }

    public static Texture2D LoadEncryptTexture(TextAsset data)
    {
        byte[] loadedBytes = data.bytes;
        SimpleDecrypt(loadedBytes, IMAGE_SECRET_KEY);
        Vector2 vec2 = ImageHeader.GetDimensions(loadedBytes);
        Texture2D texture = new Texture2D((int)vec2.x, (int)vec2.y, TextureFormat.ARGB32, false, true);
        texture.filterMode = FilterMode.Bilinear;
        texture.wrapMode = TextureWrapMode.Clamp;

        ImageConversion.LoadImage(texture, loadedBytes);
        texture.Apply();
        return texture;
    }
}
