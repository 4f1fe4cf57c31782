using System.Collections.Generic;

namespace Game.Asset
{
    /// <summary>
    /// One asset of the pool: its main object, the named objects it holds (the sprites of an
    /// atlas, the clips of a sound bank) and how many users hold it.
    /// </summary>
    public class Asset
    {
        public string path;
        public UnityEngine.Object mainObject;
        /// <summary>The bundle the asset was read from; null for an asset loaded through Resources.</summary>
        public UnityEngine.AssetBundle assetBundle;
        public readonly List<UnityEngine.Object> subObjects = new List<UnityEngine.Object>();
        public int referenceCount;
    }
}
