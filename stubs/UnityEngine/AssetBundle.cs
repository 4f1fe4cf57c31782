// Stand-in for Unity's UnityEngine.AssetBundle: a bundle of assets loaded from a file. The art is not
// here, so an asset asked for by name is a blank placeholder of the asked type, as Resources gives.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();

        public static AssetBundle LoadFromFile(string path)
        {
            return new AssetBundle { name = Path.GetFileName(path) };
        }

        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
        {
            return LoadFromFile(path);
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        public Object LoadAsset(string name, System.Type type)
        {
            Object asset;
            string key = type.FullName + "/" + name;
            if (!m_Assets.TryGetValue(key, out asset))
            {
                asset = Resources.Load(name, type);
                m_Assets[key] = asset;
            }
            return asset;
        }

        /// <summary>The assets loaded from this bundle so far.</summary>
        public Object[] LoadAllAssets()
        {
            return new List<Object>(m_Assets.Values).ToArray();
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var asset in m_Assets.Values)
                if (asset is T t) list.Add(t);
            return list.ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (var asset in m_Assets.Values) Destroy(asset);
            m_Assets.Clear();
        }
    }
}
