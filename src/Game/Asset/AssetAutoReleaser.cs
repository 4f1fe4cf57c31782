using System.Collections.Generic;
using UnityEngine;

namespace Game.Asset
{
    /// <summary>
    /// Keeps one reference count on each asset path added to it and gives them all back when its
    /// GameObject is destroyed. Every live releaser is listed in allAutoReleaseList.
    /// </summary>
    public class AssetAutoReleaser : MonoBehaviour, IAutoReleaser
    {
        public static List<AssetAutoReleaser> allAutoReleaseList = new List<AssetAutoReleaser>();

        public List<string> pathList = new List<string>();

        public void Awake()
        {
            allAutoReleaseList.Add(this);
        }

        public void Add(string path)
        {
            pathList.Add(path);
            AssetManager.IncreaseReferenceCount(path);
        }

        public bool RemovePath(string path)
        {
            if (!pathList.Remove(path))
            {
                return false;
            }
            AssetManager.DecreaseReferenceCount(path);
            return true;
        }

        public void OnDestroy()
        {
            for (int i = 0; i < pathList.Count; i++)
            {
                AssetManager.DecreaseReferenceCount(pathList[i]);
            }
            pathList.Clear();
            allAutoReleaseList.Remove(this);
        }

        public void OnClone()
        {
            // The copy carries the same paths, so each of them gains one more user.
            for (int i = 0; i < pathList.Count; i++)
            {
                AssetManager.IncreaseReferenceCount(pathList[i]);
            }
        }
    }
}
