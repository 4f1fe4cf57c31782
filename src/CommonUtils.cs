using UnityEngine;

public class CommonUtils
{
    /// <summary>
    /// 创建一个渲染目标纹理
    /// </summary>
    /// <param name="width"> 宽度 </param>
    /// <param name="height"> 高度 </param>
    /// <param name="depth"> 深度 </param>
    /// <param name="format"> 格式 </param>
    /// <returns> 返回创建的渲染目标纹理 </returns>
    public static RenderTexture CreateRenderTexture(int width, int height, int depth, RenderTextureFormat format)
    {
        RenderTexture rt = new RenderTexture(width, height, depth, format)
        {
            autoGenerateMips = false, 
            useMipMap = false
        };
        rt.filterMode = FilterMode.Bilinear;
        rt.wrapMode = TextureWrapMode.Clamp;
        rt.Create();
        return rt;
    }
    
    /// <summary>
    /// 将纹理转为 Texture2D
    /// </summary>
    /// <param name="texture"> 纹理 </param>
    /// <returns> 返回转换后的纹理 </returns>
    public static Texture2D TextureToTexture2D(Texture texture) {
        Texture2D texture2D = new Texture2D(texture.width, texture.height, TextureFormat.RGBA32, false);
        // ReadPixels copies from RenderTexture.active, so the caller's active target is saved here
        // and restored after.
        RenderTexture currentRT = RenderTexture.active;
        // Pooled temporary; it must be returned with ReleaseTemporary once it has been read.
        RenderTexture renderTexture = RenderTexture.GetTemporary(texture.width, texture.height, 32);
        Graphics.Blit(texture, renderTexture);
        RenderTexture.active = renderTexture;
        texture2D.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        // Uploads the read pixels to the GPU.
        texture2D.Apply();
        RenderTexture.active = currentRT;
        RenderTexture.ReleaseTemporary(renderTexture);
        return texture2D;
    }
    
    /// <summary>
    /// 移除后缀名
    /// </summary>
    /// <param name="path"> 原路径 </param>
    /// <returns> 返回移除后缀名后的路径 </returns>
    public static string RemoveFileExtension(string path)
    {
        if (path == null) return null;
        int index = path.LastIndexOf('.');
        if (index != -1)
        {
            // Cuts at the last dot anywhere, e.g. "UI/icon.png" gives "UI/icon"; a path with no
            // dot is returned unchanged.
            return path.Substring(0, index);
        }

        return path;
    }
    
}
