using UnityEngine;

/// <summary>
/// 工具方法
/// </summary>
public static class PathUtil
{
    /// <summary>
    /// 获取真实物理路径
    /// </summary>
    /// <param name="assetPath">The 资源路径</param>
    /// <returns> 返回真实物理路径 </returns>
    public static string GetDiskPath(string assetPath)
    {
        if (string.IsNullOrEmpty(assetPath))
        {
            // Returns empty here, unlike the null returned by the other methods in this class.
            return string.Empty;
        }

        if (!assetPath.StartsWith("Assets"))
        {
            return string.Empty;
        }

        // Application.dataPath already ends in "Assets", so only the part after those 6 characters
        // is appended, e.g. "Assets/Tex/a.png" gives dataPath + "/Tex/a.png".
        return Application.dataPath + assetPath.Substring(assetPath.IndexOf("Assets")+6);
    }

    /// <summary>
    /// 将绝对路径转换为 Resources 内的相对路径
    /// </summary>
    /// <param name="fullPath"> 绝对路径 </param>
    /// <returns> 返回 Resources 内的相对路径 </returns>
    public static string RemoveResourcePath(string fullPath)
    {
        if (string.IsNullOrEmpty(fullPath))
        {
            return null;
        }
        const string resourcePath = "Resources";
        // Last match, so the innermost Resources folder wins; +2 skips the separators around it:
        // ".../Resources/UI/a.png" gives "UI/a.png".
        var path = "/" + Replace(fullPath);
        var startIndex = path.LastIndexOf("/" + resourcePath + "/");
        if (startIndex == -1)
        {
            return null;
        }
        return Replace(path.Substring(startIndex + resourcePath.Length + 2));
    }
    
    /// <summary>
    /// 将路径转换为 / 形式
    /// </summary>
    /// <param name="s"> 路径字符串 </param>
    /// <returns> 返回转换后的字符串 </returns>
    public static string Replace(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return null;
        }
        return s.Replace("\\", "/");
    }

    /// <summary>
    /// 将绝对路径转换为相对路径
    /// </summary>
    /// <param name="fullPath"> 绝对路径 </param>
    /// <returns> 返回相对路径 </returns>
    public static string GetAssetPath(string fullPath)
    {
        if (string.IsNullOrEmpty(fullPath))
        {
            return null;
        }

        const string assetPath = "Assets";
        // Last match too: "D:\Proj\Assets\a.png" gives "Assets/a.png".
        var path = "/" + Replace(fullPath) + "/";
        var startIndex = path.LastIndexOf("/" + assetPath + "/");
        if (startIndex == -1)
        {
            return null;
        }

        return Replace(path.Substring(startIndex + 1, path.Length - startIndex - 2));
    }
}
