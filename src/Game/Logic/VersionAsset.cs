using System;
using System.IO;

namespace Game.Logic
{
    /// <summary>A resource of the version list: its name, its remote address and the path of its local copy.</summary>
    public class VersionAsset
    {
        public string name;
        public string url;
        public string localPath;

        public VersionAsset(string name, string url, string localPath)
        {
            this.name = name;
            this.url = url;
            this.localPath = localPath;
        }

        /// <summary>True when the local copy exists and its md5 is md5 (hex, any case).</summary>
        public bool CheckMd5(string md5)
        {
            if (!File.Exists(localPath)) return false;
            return string.Equals(Md5(File.ReadAllBytes(localPath)), md5, StringComparison.OrdinalIgnoreCase);
        }

        public static string Md5(byte[] bytes)
        {
            return CustomUnityUtils.GetMd5(bytes);
        }
    }
}
