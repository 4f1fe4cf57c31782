using UnityEngine;

namespace Game.Asset
{
    public static class AssetBundleExtensions
    {
        /// <summary>
        /// The one asset of a single-asset bundle (a ".single" file), which carries the bundle's name.
        /// </summary>
        public static T GetObject<T>(this AssetBundle assetBundle) where T : Object
        {
            return assetBundle.LoadAsset<T>(assetBundle.name);
        }
    }
}
