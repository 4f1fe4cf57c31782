using UnityEngine;

namespace Game.Asset
{
    /// <summary>
    /// Holds the one reference count of the icon its Image shows: callers set path after taking the
    /// count, and the count is given back when the GameObject is destroyed. A copy of the GameObject
    /// shows the same icon, so cloning takes one more count.
    /// </summary>
    public class IconAutoReleaser : MonoBehaviour, IAutoReleaser
    {
        public string path;

        public bool RemovePath(string path)
        {
            if (string.IsNullOrEmpty(this.path) || this.path != path)
            {
                return false;
            }
            AssetManager.DecreaseReferenceCount(path);
            this.path = null;
            return true;
        }

        public void OnDestroy()
        {
            if (!string.IsNullOrEmpty(path))
            {
                AssetManager.DecreaseReferenceCount(path);
            }
            path = null;
        }

        public void OnClone()
        {
            if (!string.IsNullOrEmpty(path))
            {
                AssetManager.IncreaseReferenceCount(path);
            }
        }
    }
}
