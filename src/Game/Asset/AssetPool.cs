using System.Collections.Generic;
using UnityEngine;

namespace Game.Asset
{
    /// <summary>
    /// The loaded assets by path. An asset is loaded (through Resources) the first time it is
    /// asked for and stays until a clean finds nobody holding it.
    /// </summary>
    public static class AssetPool
    {
        private static readonly Dictionary<string, Asset> assets = new Dictionary<string, Asset>();

        private static string Key(string path)
        {
            return PathManager.GetInstance().FileNameToPath(path);
        }

        public static bool HasAsset(string path)
        {
            return assets.ContainsKey(Key(path));
        }

        /// <summary>The loaded asset of that path; null when it is not loaded.</summary>
        public static Asset GetAsset(string path)
        {
            Asset asset;
            assets.TryGetValue(Key(path), out asset);
            return asset;
        }

        /// <summary>
        /// The asset of that path, loaded now when it is not yet, as the type the game takes it as:
        /// an icon (a picture under Textures/Icon/, cast to Sprite where it is popped) as a Sprite.
        /// </summary>
        public static Asset LoadAsset(string path)
        {
            string key = Key(path);
            Asset asset;
            if (!assets.TryGetValue(key, out asset))
            {
                asset = new Asset { path = key, mainObject = Resources.Load(key, key.StartsWith("Textures/Icon/") ? typeof(Sprite) : typeof(Object)) };
                assets[key] = asset;
            }
            return asset;
        }

        /// <summary>Drops every hold, so the next clean may unload everything.</summary>
        public static void ForceZeroReferenced()
        {
            foreach (var asset in assets.Values)
            {
                asset.referenceCount = 0;
            }
        }

        /// <summary>Unloads the assets nobody holds.</summary>
        public static void ForceCleanZeroReferenced()
        {
            var unused = new List<string>();
            foreach (var pair in assets)
            {
                if (pair.Value.referenceCount <= 0)
                {
                    unused.Add(pair.Key);
                }
            }
            foreach (var key in unused)
            {
                assets.Remove(key);
            }
        }
    }
}
