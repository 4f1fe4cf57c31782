/*
 * Keeps static registries of live loaders in two groups, asset loaders and other loaders, so that
 * all of them can be deleted in one call. Loaders register on creation and unregister when
 * deleted, and each counter tracks the number of register calls minus unregister calls.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class TotalAssetLoaderManager
    {
        static private int assetLoaderCounter = 0;
        static private int otherLoaderCounter = 0;
        static private HashSet<BaseClass> dicAssetLoader = new HashSet<BaseClass>();
        static private HashSet<BaseClass> dicOtherLoader = new HashSet<BaseClass>();
        static public void RegisterAssetLoader(BaseClass loader)
        {
            assetLoaderCounter++;
            dicAssetLoader.Add(loader);
        }

        static public void UnRegisterAssetLoader(BaseClass loader)
        {
            assetLoaderCounter--;
            dicAssetLoader.Remove(loader);
        }

        static public void RegisterOtherLoader(BaseClass loader)
        {
            otherLoaderCounter++;
            dicOtherLoader.Add(loader);
        }

        static public void UnRegisterOtherLoader(BaseClass loader)
        {
            otherLoaderCounter--;
            dicOtherLoader.Remove(loader);
        }

        /// <summary>
        /// Logs both counters, deletes each other loader and then each asset loader, and empties
        /// both sets.
        /// </summary>
        static public void DestroyAllLoader()
        {
            PrintUtils.LogFormat("AssetLoaderCounter:[{0}]", assetLoaderCounter);
            PrintUtils.LogFormat("OtherLoaderCounter:[{0}]", otherLoaderCounter);
            foreach (var loader in dicOtherLoader)
            {
                loader.DeleteMe();
            }
            dicOtherLoader.Clear();

            foreach (var loader in dicAssetLoader)
            {
                loader.DeleteMe();
            }
            dicAssetLoader.Clear();
        }
    }
}
