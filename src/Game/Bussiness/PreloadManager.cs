/*
 * A singleton that asks AssetManager for a named sub-object of the asset at a physical path and
 * returns it, or null when none is found.
 */
using Game.Asset;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Bussiness
{
    /// <summary>
    /// 预加载器，常驻物存放的地方
    /// </summary>
    public class PreloadManager
    {
        public static PreloadManager Instance = new PreloadManager();

        public Object GetSubObject(string physicalPath, string name)
        {
            var bindObject = AssetManager.GetSubObjectByPhysicalPath(physicalPath, name);
            if (bindObject == null) return null;
            {
                return bindObject;
            }
        }
    }
}
